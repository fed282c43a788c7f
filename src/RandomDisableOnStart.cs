using UnityEngine;

public class RandomDisableOnStart : MonoBehaviour
{
    public float chanceToStay = 50f;
    // Start is called before the first frame update
    void Start()
    {
        // The integer range covers 0 to 99. With 50, the values 51 to 99 disable the object, so 49
        // of 100 rolls remove it.
        if (Random.Range(0, 100) > chanceToStay)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
