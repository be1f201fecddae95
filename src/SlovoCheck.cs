/*
 * Handles drops in a matching puzzle: each check reads the selected object's name and fires the
 * UnityEvent assigned to it. CheckSlova also counts placed pieces of two groups and marks a hint
 * step done when a group reaches four; Wrong resets both counts. The ribica flag set by
 * CheckBiology keeps cpd hidden every frame until RibicaWrong clears it. Once called,
 * CheckBoxCollider keeps rescheduling itself to switch off colliders of masked sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;




public class SlovoCheck : MonoBehaviour
{
    public ChangePositionsDeley cpd;
    public HintWithAssets hwa;
    public UnityEvent Skorpija, Kobra, Tarantula;
    /// <summary>
    /// Slova needs at least 12 events and Animals at least 5, matching the indices used in the
    /// switches.
    /// </summary>
    public UnityEvent[] Slova, Animals;
    public UnityEvent OnWrong;
    bool ribica;
    int countRim, countGrcka;
    public GameObject[] InBox;
    static Dictionary<string, int> uy;


    private void Update()
    {
        if (ribica && cpd != null)
        {
            cpd.gameObject.SetActive(false);
        }
    }

    public void CheckBiology()
    {
        switch (AnimalBox.selected.name)
        {
            case "zmija":
                Animals[0].Invoke();
                break;
            case "ptica":
                Animals[1].Invoke();
                break;
            case "zaba":
                Animals[2].Invoke();
                break;
            case "Pacov":
                Animals[3].Invoke();
                break;
            case "ribica":
                Animals[4].Invoke();
                // Update deactivates cpd on every frame while this is set, so it stays hidden even
                // if something re-enables it.
                ribica = true;
                break;
            default:
                Debug.Log("Error");
                break;
        }
    }

    public void Check()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PUTTING_INTO_THE_BOX);


        switch (Slovo.selected.name)
        {
            case "Skorpija":
                Skorpija.Invoke();
                break;

            case "kobra":
                Kobra.Invoke();
                break;

            case "pauk tarantula":
                Tarantula.Invoke();
                break;

            // Any other name counts as a wrong drop and fires OnWrong.
            default:
                Debug.Log("Error");
                OnWrong.Invoke();
                break;
        }
    }

    public void CheckSlova()
    {
        
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);

        switch (Slovo.selected.name)
        {
            case "eg1":
                Slova[0].Invoke();
                break;


            case "eg1 (1)":
                Slova[1].Invoke();
                break;


            case "eg1 (2)":
                Slova[2].Invoke();
                break;


            case "eg1 (3)":
                Slova[3].Invoke();
                break;

            case "gr1":
                // The counter is raised and checked before the piece's own event fires. Every drop
                // counts, so dropping the same piece twice also advances it.
                countGrcka++;
                CheckCounter();
                Slova[4].Invoke();
                break;

            case "gr1 (1)":
                countGrcka++;
                CheckCounter();
                Slova[5].Invoke();
                break;

            case "gr1 (2)":
                countGrcka++;
                CheckCounter();
                Slova[6].Invoke();
                break;

            case "gr1 (3)":
                countGrcka++;
                CheckCounter();
                Slova[7].Invoke();
                break;

            case "rim":
                countRim++;
                CheckCounter();
                Slova[8].Invoke();
                break;

            case "rim (1)":
                countRim++;
                CheckCounter();
                Slova[9].Invoke();
                break;

            case "rim (2)":
                countRim++;
                CheckCounter();
                Slova[10].Invoke();
                break;

            case "rim (3)":
                countRim++;
                CheckCounter();
                Slova[11].Invoke();
                break;
            default:
                Debug.Log("Error");
                break;
        }
    }

    void CheckCounter()
    {
        Debug.Log(countRim);
        Debug.Log(countGrcka);
        // The equality test reports the step once, on the fourth drop; a fifth drop does not
        // report it again unless Wrong has reset the count.
        if (countRim == 4)
        {
            hwa.SetStepDone(0);
        }

        if (countGrcka == 4)
        {
          hwa.SetStepDone(1);
        }
    }

    public void Wrong()
    {
        countRim = 0;
        countGrcka = 0;
    }

    public void RibicaWrong() {

        ribica = false;
    }

    public void CheckBoxCollider()
    {
        foreach(GameObject GO in InBox)
        {
            // Only objects whose sprite has any mask interaction lose their collider, and this
            // code never re-enables it.
            if (GO.GetComponent<SpriteRenderer>().maskInteraction != SpriteMaskInteraction.None)
            {
                GO.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Reschedules itself, so after one call the check repeats about every 0.01 seconds.
        Invoke("CheckBoxCollider", 0.01f);
    }
}
