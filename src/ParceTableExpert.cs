/*
 * Keeps at most one GameObject from Deca active and tints it with a colour from bojeSve.
 * UkljuciDeo maps each TipParceta value to a fixed slot from 0 to 38 and passes it to UkljuciDete,
 * which switches off the slot shown before and then shows the new one. PraznoPolje hides whatever
 * is shown instead. The only state is prethodnoUkljuceno, which both methods read and update, so
 * Deca needs 39 entries for every mapped value to work.
 */
using UnityEngine;

public class ParceTableExpert : MonoBehaviour {


    public GameObject[] Deca;
    public Color[] bojeSve;
    /// <summary>
    /// Index of the entry in Deca that is active now, or -1 when none is; the next switch
    /// deactivates only this entry.
    /// </summary>
    private int prethodnoUkljuceno = -1;

    /// <summary>
    /// Switching to the index already shown skips both SetActive calls but still recolours it. For
    /// example, UkljuciDete(4, 2) then UkljuciDete(4, 5) leaves slot 4 active and only changes its
    /// colour to bojeSve[5].
    /// </summary>
    public void UkljuciDete(int dete, int boja) {
        
        if (prethodnoUkljuceno != dete) {
            if (prethodnoUkljuceno != -1)
            {
                Deca[prethodnoUkljuceno].SetActive(false);
            }
            Deca[dete].SetActive(true);
            prethodnoUkljuceno = dete;
        }
        // Slot 31, which UkljuciDeo uses for HranaSpec2Levo, is never tinted, so it keeps its own
        // colour and boja is not used to index bojeSve for it.
        if (dete != 31) {
            Deca[dete].GetComponent<SpriteRenderer>().color = bojeSve[boja];
        }
    }

    /// <summary>
    /// Resets the index to -1 after hiding, so the next UkljuciDete call has no earlier entry to
    /// deactivate.
    /// </summary>
    private void IskljuciSve() {
        if (prethodnoUkljuceno != -1) {
            Deca[prethodnoUkljuceno].SetActive(false);
            prethodnoUkljuceno = -1;
        }
    }

    /// <summary>
    /// A value that matches none of these branches leaves the display and prethodnoUkljuceno
    /// unchanged.
    /// </summary>
    public void UkljuciDeo(TipParceta deo, int boja)
    {
        if (deo == TipParceta.NormalnoDesno) {
            UkljuciDete(0, boja);
        } else if (deo == TipParceta.NormalnoLevo) {
            UkljuciDete(1, boja);
        } else if (deo == TipParceta.NormalnoGore) {
            UkljuciDete(2, boja);
        } else if (deo == TipParceta.NormalnoDole) {
            UkljuciDete(3, boja);
        } else if (deo == TipParceta.Krivina1) {
            UkljuciDete(4, boja);
        } else if (deo == TipParceta.Krivina2) {
            UkljuciDete(5, boja);
        } else if (deo == TipParceta.Krivina3) {
            UkljuciDete(6, boja);
        } else if (deo == TipParceta.Krivina4) {
            UkljuciDete(7, boja);
        } else if (deo == TipParceta.PojedenoDesno) {
            UkljuciDete(8, boja);
        } else if (deo == TipParceta.PojedenoLevo){
            UkljuciDete(9, boja);
        } else if (deo == TipParceta.PojedenoGore) {
            UkljuciDete(10, boja);
        } else if (deo == TipParceta.PojedenoDole) {
            UkljuciDete(11, boja);
        } else if (deo == TipParceta.PojedenoKrivina1) {
            UkljuciDete(12, boja);
        } else if (deo == TipParceta.PojedenoKrivina2) {
            UkljuciDete(13, boja);
        } else if (deo == TipParceta.PojedenoKrivina3) {
            UkljuciDete(14, boja);
        } else if (deo == TipParceta.PojedenoKrivina4) {
            UkljuciDete(15, boja);
        } else if (deo == TipParceta.GlavaDesno) {
            UkljuciDete(16, boja);
        } else if (deo == TipParceta.GlavaLevo) {
            UkljuciDete(17, boja);
        } else if (deo == TipParceta.GlavaGore) {
            UkljuciDete(18, boja);
        } else if (deo == TipParceta.GlavaDole){
            UkljuciDete(19, boja);
        } else if (deo == TipParceta.GlavaPojedenoDesno) {
            UkljuciDete(20, boja);
        } else if (deo == TipParceta.GlavaPojedenoLevo) {
            UkljuciDete(21, boja);
        } else if (deo == TipParceta.GlavaPojedenoGore) {
            UkljuciDete(22, boja);
        } else if (deo == TipParceta.GlavaPojedenoDole){
            UkljuciDete(23, boja);
        } else if (deo == TipParceta.RepDesno) {
            UkljuciDete(24, boja);
        } else if (deo == TipParceta.RepLevo) {
            UkljuciDete(25, boja);
        } else if (deo == TipParceta.RepGore) {
            UkljuciDete(26, boja);
        } else if (deo == TipParceta.RepDole) {
            UkljuciDete(27, boja);
        } else if (deo == TipParceta.Hrana) {
            UkljuciDete(28, boja);
        } else if (deo == TipParceta.HranaSpec1Levo) {
            UkljuciDete(29, boja);
        } else if (deo == TipParceta.HranaSpec1Desno) {
            UkljuciDete(30, boja );
        } else if (deo == TipParceta.HranaSpec2Levo) {
            UkljuciDete(31, boja);
        } else if (deo == TipParceta.HranaSpec2Desno) {
            UkljuciDete(32, boja );
        } else if (deo == TipParceta.HranaSpec3Levo) {
            UkljuciDete(33, boja);
        } else if (deo == TipParceta.HranaSpec3Desno) {
            UkljuciDete(34, boja );
        } else if (deo == TipParceta.HranaSpec4Levo) {
            UkljuciDete(35, boja);
        } else if (deo == TipParceta.HranaSpec4Desno) {
            UkljuciDete(36, boja);
        } else if (deo == TipParceta.HranaSpec5Levo) {
            UkljuciDete(37, boja);
        } else if (deo == TipParceta.HranaSpec5Desno) {
            UkljuciDete(38, boja);
        } else if (deo == TipParceta.PraznoPolje) {
            IskljuciSve();
        }
    }
	

}
