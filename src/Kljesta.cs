/*
 * Runs a wire-cutting puzzle in which each wire carries its own instance, and all instances share
 * the static firstWire to remember a cut waiting for its partner. A cut starts either from a click
 * (Cut) or from the pliers overlapping a wire (CutRelease), and each cut is animated by
 * KljestaSecenje.PreseciZicu. A second wire with the same sprite name completes the pair, and any
 * other second wire calls Restart. Cutting a whole blue or red wire also ends in Restart, one
 * second later. After each animated cut, CheckZice decides whether the puzzle is finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Kljesta : MonoBehaviour
{
    public UnityEvent onRestart;
    public MiniGameContrloller kuciste;
    public HintWithAssets hintWithAssets;
    public BoxCollider background;
    public BoxCollider[] colliders;
    public AssetBarItem kljestaAsset;
    /// <summary>
    /// Shared by all instances: the first wire of the open pair, or null when none is waiting.
    /// KljestaStart clears it when the scene starts.
    /// </summary>
    public static GameObject firstWire;
    public OnTriggerEnterEvent otee;
    private bool finish;
    public UnityEvent onFinish;
    public KljestaSecenje kljestaAnimacijaCut;
    public Vector3 kljestaAnimacijaPozicija;
    public SpriteRenderer ugasenaCrvena;
    public SpriteRenderer ugasenaPlava;

    /// <summary>
    /// Click path, only with the pliers selected. With a different wire waiting, this one is
    /// compared to it; with none waiting, this one becomes firstWire. Clicking the wire that is
    /// already firstWire matches neither branch and does nothing.
    /// </summary>
    public void Cut()
    {
		if (AssetBar.selected != null && AssetBar.selected.name == "Kljesta Asset" && firstWire != null && firstWire != gameObject)
		{

			// A pair matches only with equal sprite names and children (the cut halves) on both
			// wires. The collider is disabled so this wire cannot be cut twice.
			if (firstWire.GetComponent<SpriteRenderer>().sprite.name == GetComponent<SpriteRenderer>().sprite.name && firstWire.transform.childCount != 0 && transform.childCount != 0)
			{
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
				GetComponent<BoxCollider>().enabled = false;
				kljestaAnimacijaCut.PreseciZicu(kljestaAnimacijaPozicija, gameObject);
				firstWire = null;
			}
			else
			{
				Restart();
			}

		}
		else if (AssetBar.selected != null && AssetBar.selected.name == "Kljesta Asset" && firstWire == null)
        {
			// The first wire gets the same sound, collider disable and animation, but stays in
			// firstWire until its partner is cut.
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
			firstWire = gameObject;
            firstWire.GetComponent<BoxCollider>().enabled = false;
			kljestaAnimacijaCut.PreseciZicu(firstWire.GetComponent<Kljesta>().kljestaAnimacijaPozicija, firstWire);
		}
	}
    /// <summary>
    /// Overlap path: the wire is this object's OnTriggerEnterEvent.otherObj. The pair branches here
    /// do not check the selected asset; only BlueCut and RedCut do.
    /// </summary>
    public void CutRelease()
    {
        if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
        {
			// Cutting a whole wire (blue or red) shows it cut and ends in a restart after one second.
			if (GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<SpriteRenderer>().sprite.name == "zica plava cela")
			{
				BlueCut();


			}
        
			else if (GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<SpriteRenderer>().sprite.name == "zica crvena cela")
			{
				RedCut();
			}

			else if (gameObject.GetComponent<OnTriggerEnterEvent>().otherObj != null && firstWire == null)
			{
				// The overlapped wire must carry a Kljesta, since its animation position is read
				// from it.
				firstWire = GetComponent<OnTriggerEnterEvent>().otherObj;
				SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
				firstWire.GetComponent<BoxCollider>().enabled = false;
				kljestaAnimacijaCut.PreseciZicu(firstWire.GetComponent<Kljesta>().kljestaAnimacijaPozicija, firstWire);
				otee.otherObj = null;
				// The pliers are reselected now and again by ReselectPliers after the Invoke
				// delay.
				AssetBar.selected = kljestaAsset.gameObject;
				kljestaAsset.backgroundColor.GetComponent<Image>().color = new Color(251, 255, 0, 255);
				Invoke("ReselectPliers", .001f);
			}

			else if (gameObject.GetComponent<OnTriggerEnterEvent>().otherObj != null && firstWire != null)
			{
				

				// Same match rule as Cut. Both OnTriggerEnterEvent references are cleared so a
				// stale overlap cannot start another cut.
				if (firstWire.GetComponent<SpriteRenderer>().sprite.name == gameObject.GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<SpriteRenderer>().sprite.name && firstWire.transform.childCount != 0 && gameObject.GetComponent<OnTriggerEnterEvent>().otherObj.transform.childCount != 0)
				{
					SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
					GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<BoxCollider>().enabled = false;
					kljestaAnimacijaCut.PreseciZicu(GetComponent<OnTriggerEnterEvent>().otherObj.GetComponent<Kljesta>().kljestaAnimacijaPozicija, GetComponent<OnTriggerEnterEvent>().otherObj);
					firstWire = null;
					otee.otherObj = null;
					GetComponent<OnTriggerEnterEvent>().otherObj = null;
					AssetBar.selected = kljestaAsset.gameObject;
					kljestaAsset.backgroundColor.GetComponent<Image>().color = new Color(251, 255, 0, 255);
					Invoke("ReselectPliers", .001f);

				}
				else if (GetComponent<OnTriggerEnterEvent>().otherObj != null)
				{
					Restart();
				}

			}
        }
		
		
    }
	/// <summary>
	/// Called through Invoke by name, so renaming it breaks the delayed reselection.
	/// </summary>
	private void ReselectPliers()
	{
		AssetBar.selected = kljestaAsset.gameObject;
		kljestaAsset.backgroundColor.GetComponent<Image>().color = new Color(251, 255, 0, 255);
	}
    /// <summary>
    /// Returns every wire in colliders to its uncut look. It restores each collider and sprite, and
    /// drops the first two children to sorting order -5. Any wire with children needs at least two.
    /// </summary>
    public void Restart()
    {
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
        Debug.Log("<color=purple>Restarting</color>");
        onRestart.Invoke();
        ClearClick();
        firstWire = null;
        otee.otherObj = null;
        foreach (BoxCollider collider in colliders)
        {
            collider.enabled = true;
            collider.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            if (collider.gameObject.transform.childCount != 0)
            {
                collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = -5;
                collider.gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = -5;
            }
            
        }
        hintWithAssets.SetKypadStepsNotDone(1);
	}
    /// <summary>
    /// Disables every collider and the background so nothing is hit during the one-second pause.
    /// The wire at index 10 then shows its halves at order 8, and colliders needs at least 11
    /// entries.
    /// </summary>
    public void BlueCut()
    {
		if (AssetBar.selected != null && AssetBar.selected.name == "Kljesta Asset")
        {
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
			foreach (BoxCollider collider in colliders)
			{
				collider.enabled = false;
			}
            colliders[10].gameObject.GetComponent<SpriteRenderer>().enabled = false;
            colliders[10].gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
            colliders[10].gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
            background.enabled = false;
            Invoke("RestartDelay", 1f);
        }
    }
    /// <summary>
    /// Same as BlueCut for index 11; colliders needs at least 12 entries.
    /// </summary>
    public void RedCut()
    {
		if (AssetBar.selected != null && AssetBar.selected.name == "Kljesta Asset")
		{
			SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WIRE_CUT);
			foreach (BoxCollider collider in colliders)
			{
				collider.enabled = false;
			}
			colliders[11].gameObject.GetComponent<SpriteRenderer>().enabled = false;
            colliders[11].gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
            colliders[11].gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
            background.enabled = false;
			Invoke("RestartDelay", 1f);
		}
	}
    /// <summary>
    /// Invoked by name; the background is re-enabled here because BlueCut and RedCut turned it off.
    /// </summary>
    void RestartDelay()
    {
        background.enabled = true;
        Restart();
    }
    public void ClearClick()
    {
        Debug.Log("ClickCleared");
        kljestaAsset.Deactivate();
        otee.otherObj = null;
    }

    /// <summary>
    /// Disables the collider of each wire whose sprite is hidden, so already-cut wires cannot be
    /// hit. Kuciste.Click calls this when the case opens.
    /// </summary>
    public void CheckCollider()
    {
        foreach (BoxCollider collider in colliders)
        {
            if (!collider.gameObject.GetComponent<SpriteRenderer>().enabled)
            {
                collider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Whole blue and red wires are skipped, so the puzzle finishes once every other wire is
    /// hidden.
    /// </summary>
    public void CheckZice()
    {
        Debug.Log("CHECK FINISH");

        finish = true;
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.GetComponent<SpriteRenderer>().sprite.name != "zica plava cela" && colliders[i].gameObject.GetComponent<SpriteRenderer>().sprite.name != "zica crvena cela")
            {
                if (colliders[i].gameObject.GetComponent<SpriteRenderer>().enabled == false)
                {
                    // Step numbers are the index plus 3, so a cut wire at index 2 marks step 5.
                    // Steps are marked again on every check.
                    hintWithAssets.SetStepDone(i + 3);
                }
                else
                {
                    finish = false;
                }
            }
        }

        if (finish == true)
        {
            Debug.Log("zavrsenooo");
            // Silences persistent listener 3 of the case's onClose, so reordering those listeners
            // changes which one is turned off.
            kuciste.onClose.SetPersistentListenerState(3, UnityEventCallState.Off);
            onFinish.Invoke();
            StartCoroutine(FinishAnim());
            kljestaAsset.backgroundColor.GetComponent<Image>().color = new Color(251, 255, 0, 0);
            kljestaAsset.Deactivate();
            // The pliers item is destroyed. FinishAnim keeps running because the coroutine belongs
            // to this object.
            Destroy(kljestaAsset.GetComponent<AssetBarItem>().item);
            Destroy(kljestaAsset.gameObject);
		}
    }

	/// <summary>
	/// Waits one second, then flips both renderers between order 8 and -8 three times, half a
	/// second apart. It ends at -8 about 3.5 s after the start.
	/// </summary>
	IEnumerator FinishAnim()
	{
        yield return new WaitForSeconds(1);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
        ugasenaCrvena.sortingOrder = 8;
        ugasenaPlava.sortingOrder = 8;

        yield return new WaitForSeconds(0.5f);

        ugasenaCrvena.sortingOrder = -8;
        ugasenaPlava.sortingOrder = -8;

		yield return new WaitForSeconds(0.5f);

        ugasenaCrvena.sortingOrder = 8;
        ugasenaPlava.sortingOrder = 8;

		yield return new WaitForSeconds(0.5f);

		ugasenaCrvena.sortingOrder = -8;
		ugasenaPlava.sortingOrder = -8;

		yield return new WaitForSeconds(0.5f);

		ugasenaCrvena.sortingOrder = 8;
		ugasenaPlava.sortingOrder = 8;

		yield return new WaitForSeconds(0.5f);

		ugasenaCrvena.sortingOrder = -8;
		ugasenaPlava.sortingOrder = -8;

		yield return new WaitForSeconds(0.5f);
	}
}
