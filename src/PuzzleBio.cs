/*
 * Runs a six-piece swap puzzle. The first SelectPiece call marks a piece and starts its pulse, and
 * a second call on a different piece swaps the two pieces' positions and currentPositionId values
 * and fires onSwitch. After every swap the ids are checked pair by pair. When the check passes,
 * FinishDelay locks input, plays the end sounds and tells the Level three transforms up to finish.
 * Start and RestartMiniGame lay the pieces out in the same scrambled order, and DeactivatePulse
 * clears a half-made selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleBio : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to the last PuzzleBio to start.
    /// </summary>
    public static PuzzleBio instance;
    public BoxCollider bc;
    public GameObject bc2;
    public BoxCollider background;
    int correctPlace;
    public int numOfPieces;
    public UnityEngine.Events.UnityEvent onSwitch;
    public Vector3[] positions;
    public GameObject[] pieces;
    /// <summary>
    /// 0 means nothing is selected; 1 means selected holds the first piece of a pair.
    /// </summary>
    public int counter=0;

    public GameObject selected;
   
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Fixed scramble: pieces 0, 5, 1, 4, 2, 3 go to positions 0 to 5, so both arrays need at
        // least six entries.
        pieces[0].transform.localPosition = positions[0];
        pieces[5].transform.localPosition = positions[1];
        pieces[1].transform.localPosition = positions[2];
        pieces[4].transform.localPosition = positions[3];
        pieces[2].transform.localPosition = positions[4];
        pieces[3].transform.localPosition = positions[5];
    }

    public void DeactivateListener(int index)
    {
        onSwitch.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.Off);
    }
    public void ActivateListener(int index)
    {
        // RuntimeOnly lets the listener fire only in play mode, not in the editor.
        onSwitch.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }

    public void DeactivatePulse()
    {

        if (selected != null)
        {
            selected.GetComponent<Pulsing>().puls = false;
        }
        selected = null;
        counter = 0;
        
    }
    public void SelectPiece(GameObject obj)
    {
        if (counter == 0)//settuje se prvi objekat i prakti se
        {
            obj.GetComponent<Pulsing>().puls = true;
            selected = obj;
            counter++;
        }else if(counter==1 && selected != obj)
        {

            // Reached only for a second, different piece; clicking the selected piece again does
            // nothing and leaves it pulsing.
            Debug.Log("MENJA");
            onSwitch.Invoke();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SPIN_SOUND);
            obj.GetComponent<Pulsing>().puls = false;
            selected.GetComponent<Pulsing>().puls = false;
            // Kept first because the selected piece's id is overwritten before obj moves into its
            // old slot.
            int selectedPositionId = selected.GetComponent<Pulsing>().currentPositionId;


            selected.transform.localPosition = positions[obj.GetComponent<Pulsing>().currentPositionId];
            selected.GetComponent<Pulsing>().currentPositionId = obj.GetComponent<Pulsing>().currentPositionId;

            obj.transform.localPosition =positions[ selectedPositionId];
            obj.GetComponent<Pulsing>().currentPositionId = selectedPositionId;
            counter = 0;

            //provjeravanje da li je slagalica složena
            for(int i = 0; i < pieces.Length; i++)
            {
                // Each piece is compared with the next one, and the last wraps back to piece 0. A
                // pair passes if the next id is one higher, the current id is the last index, or
                // the next id is 0; any other pair ends the check. In the Start layout piece 0 has
                // id 0 and piece 1 has id 2, so the first pair fails.
                int positionId = pieces[i].GetComponent<Pulsing>().currentPositionId;
                int nextPositionId;
                if (i + 1 < pieces.Length)
                {
                    nextPositionId = pieces[i+1].GetComponent<Pulsing>().currentPositionId;
                }else
                {
                    nextPositionId = pieces[0].GetComponent<Pulsing>().currentPositionId;
                }
                if (positionId == nextPositionId - 1 || positionId == pieces.Length - 1 || nextPositionId == 0)
                {

                }
                else
                {
                    return;
                }

            }
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>FINISH<<<<<<<<<<<<<<<<<");
            StartCoroutine(FinishDelay());
            }
    }

    IEnumerator FinishDelay()
    {
        foreach (GameObject o in pieces)
        {
            // Disables the piece colliders and removes the click handler and the board and
            // background colliders, so no selections can happen during the delay.
            o.GetComponent<BoxCollider>().enabled = false;
        }
        Destroy(bc2.GetComponent<ObjectClickEvents>());
        Destroy(bc);
        Destroy(bc2.GetComponent<BoxCollider>());
        Destroy(background);
        yield return new WaitForSeconds(1.3f);
        transform.parent.GetComponent<Animator>().SetBool("Front", false);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.SILHOUETTE].StopSound();
        SoundsController.soundsController.GameSounds[(int)SoundsController.SOUND_IDS.SILHOUETTE_STEPS].StopSound();
        yield return new WaitForSeconds(0.4f);
        // Level is looked up on the great-grandparent of this object.
        transform.parent.transform.parent.parent.
                        GetComponent<Level>().FinishLevel();
    }

    public void RestartMiniGame()
    {
        pieces[0].transform.localPosition = positions[0];
            pieces[5].transform.localPosition = positions[1];
            pieces[1].transform.localPosition = positions[2];
            pieces[4].transform.localPosition = positions[3];
            pieces[2].transform.localPosition = positions[4];
            pieces[3].transform.localPosition = positions[5];


            // These ids mirror the positions just set, so each piece's currentPositionId names the
            // slot it now sits in.
            pieces[0].GetComponent<Pulsing>().currentPositionId = 0;
            pieces[1].GetComponent<Pulsing>().currentPositionId = 2;
            pieces[2].GetComponent<Pulsing>().currentPositionId = 4;
            pieces[3].GetComponent<Pulsing>().currentPositionId = 5;
            pieces[4].GetComponent<Pulsing>().currentPositionId = 3;
            pieces[5].GetComponent<Pulsing>().currentPositionId = 1;
    }
}
