/*
 * One tile in a pair-matching puzzle, coordinated through
 * SelectionController.Instance.firstSelected. Select has three cases: clicking the selected tile
 * deselects it; clicking with nothing selected makes this tile the first selection; clicking a
 * second tile either completes a pair, when the first is this tile's matchPairObject, or counts a
 * mistake that resets every tile through SelectionController.Mistake. A tile is highlighted either
 * by activating onOffSprite or, without one, by greying its SpriteRenderer, and ToOldSprite undoes
 * this.
 */
using UnityEngine;
using UnityEngine.Events;

public class MatchPair : MonoBehaviour
{
    public UnityEvent onMistake;
    public int IDstep;
    public GameObject matchPairObject;
    public GameObject onOffSprite;
    /// <summary>
    /// Captured in Start, so ToOldSprite restores the color the tile had when the scene started.
    /// </summary>
    private Color oldSprite;
    void Start()
    {

        if (GetComponent<SpriteRenderer>() != null)
        {
            oldSprite = GetComponent<SpriteRenderer>().color;
        }
    }

    void Update()
    {

    }

    public void Select()
    {
        Debug.Log(gameObject.name);
        if (SelectionController.Instance.firstSelected != null)
        {
            Debug.Log(SelectionController.Instance.firstSelected);
        }

        if (SelectionController.Instance.firstSelected == gameObject)
        {
            Debug.Log("DESELECT");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
            ToOldSprite();
            SelectionController.Instance.firstSelected = null;
        }
        else
        {
            if (SelectionController.Instance.firstSelected == null)
            {
                Debug.Log("first null OVDE IDE PRVI KLIK ZVUK");
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
                SelectionController.Instance.firstSelected = gameObject;
                ToNewSprite();
                // The hint step is marked done on the first selection;
                // SelectionController.DeactivateFirstSelected marks it not done again.
                HintWithAssets.instance.SetStepDone(IDstep);
            }
            else
            {
                // The match is one-directional: it depends only on this tile's matchPairObject
                // being the tile already selected.
                if (SelectionController.Instance.firstSelected == matchPairObject)
                {
                    Debug.Log("first null, correct secound ovde zvuk kad se spoje po potrebi");
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
                    // Both colliders are disabled so the matched tiles can't be clicked again
                    // until SelectionController.Mistake re-enables every tile tagged "pair".
                    SelectionController.Instance.firstSelected.GetComponent<BoxCollider>().enabled = false;
                    GetComponent<BoxCollider>().enabled = false;
                    // Only this tile is highlighted here; the first tile keeps the highlight from
                    // its own click.
                    GetComponent<MatchPair>().ToNewSprite();
                    SelectionController.Instance.UpdateController();
                    HintWithAssets.instance.SetStepDone(IDstep);
                    SelectionController.Instance.firstSelected = null;
                }
                else
                {
                    Debug.Log("mistake <<<< ovde ubaciti zvuk kad se pogresi");
                    SelectionController.Instance.firstSelected = null;
                    // The sound is chosen by the grandparent's name, so the tile needs at least
                    // two levels of parents.
                    if (gameObject.transform.parent.parent.gameObject.name.Equals("GunsAndAmmo"))
                    {
                        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
                    }
                    else
                    {
                        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PLOCICE_GRESKA_RESTART);
                    }

                    onMistake.Invoke();
                    SelectionController.Instance.Mistake();
                }
            }
        }




    }

    public void ToNewSprite()
    {
        if (onOffSprite != null)
        {
            onOffSprite.SetActive(true);
        }
        else
        {
            // Grey at 0.617 in each color channel with alpha 1.
            GetComponent<SpriteRenderer>().color = new Color(0.617f, 0.617f, 0.617f);
        }
    }

    public void ToOldSprite()
    {
        if (onOffSprite != null)
        {
            onOffSprite.SetActive(false);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = oldSprite;
        }
    }
}
