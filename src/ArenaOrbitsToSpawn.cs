/*
 * Keeps at most one of a set of scene objects active and remembers its index in PlayerPrefs under
 * "OrbitFormation". In Arena mode, Start reads the saved index and activates only the matching
 * entry. SetNextOrbitFormation and SetPreviousOrbitFormation step the index and then call
 * ActivateCurrentOrbitFormation, which reapplies the active states and writes the index back.
 * Start relies on GameModeManager.currentGameMode already holding the scene's mode.
 */
using UnityEngine;

public class ArenaOrbitsToSpawn : MonoBehaviour
{
    public GameObject[] orbitFormations;
    public int currentFormationIndex;

    // Start is called before the first frame update
    void Start()
    {
        if (GameModeManager.currentGameMode == GameModeManager.GameMode.Arena)
        {
            // setting the chosen orbit formation active, destroying the other formations
            for (int i = 0; i < orbitFormations.Length; i++)
            {
                // If the saved index is outside the array, every entry ends up inactive and
                // currentFormationIndex keeps its serialized value.
                if (PlayerPrefs.GetInt("OrbitFormation", 0) == i)
                {
                    orbitFormations[i].SetActive(true);
                    currentFormationIndex = i;
                }
                else
                {
                    orbitFormations[i].SetActive(false);
                }
            }
        }
    }

    public void ActivateCurrentOrbitFormation()
    {
        for (int i = 0; i < orbitFormations.Length; i++)
        {
            if (currentFormationIndex == i)
            {
                orbitFormations[i].SetActive(true);
                // Saving here means the next Arena scene's Start activates the same formation.
                PlayerPrefs.SetInt("OrbitFormation", i);
            }
            else
            {
                orbitFormations[i].SetActive(false);
            }
        }
    }

    public void SetNextOrbitFormation()
    {
        // Wraps forward: with 3 formations, index 2 becomes 0.
        if (currentFormationIndex == orbitFormations.Length - 1)
        {
            currentFormationIndex = 0;
        }
        else
        {
            currentFormationIndex++;
        }
        ActivateCurrentOrbitFormation();
    }

    public void SetPreviousOrbitFormation()
    {
        // Wraps backward: with 3 formations, index 0 becomes 2.
        if (currentFormationIndex == 0)
        {
            currentFormationIndex = orbitFormations.Length - 1;
        }
        else
        {
            currentFormationIndex--;

        }
        ActivateCurrentOrbitFormation();
    }
}
