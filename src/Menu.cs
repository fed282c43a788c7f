/*
 * Wraps a menu panel whose Animator holds an IsOpen bool that isOpen reads and writes. Update lets
 * the CanvasGroup take clicks only while layer 0 is in the Open state, so a panel that is closing
 * or closed cannot be clicked.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
    private Animator _animator;
    private CanvasGroup _canvasGroup;

    public bool isOpen
    {
        get { return _animator.GetBool("IsOpen");  }
        set { _animator.SetBool("IsOpen", value);  }
    }

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();

        RectTransform rectTransform = GetComponent<RectTransform>();
        // Zeroing both offsets stretches the panel to fill its anchors.
        rectTransform.offsetMin = rectTransform.offsetMax = Vector2.zero;
    }

    public void Update()
    {
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = false; 
        } else
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;
        }
    }
}
