/*
 * Shows a decimal digit by switching a fixed set of mask objects. For each digit from 0 to 9,
 * SetNumber turns on the listed mask indexes and turns off every other mask, so the pattern
 * depends only on the digit and not on what was shown before.
 */
using UnityEngine;

public class DisplayNumber8Segments : MonoBehaviour
{
    /// <summary>
    /// Indexes 0 to 6 are the only ones the cases single out. The loops still visit every entry, so
    /// any extra masks are switched off, or on for digits 1 and 7.
    /// </summary>
    public GameObject[] masks;
    /// <summary>
    /// A value outside 0 to 9 matches no case and leaves all masks as they were. For example,
    /// SetNumber(4) activates masks 0, 2 and 5 and deactivates the rest, while 8 deactivates all of
    /// them.
    /// </summary>
    public void SetNumber(int num)
    {
        switch (num)
        {
            case 0:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 1)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
            // Digits 1 and 7 invert the test: the listed indexes are switched off, and every other
            // mask, including any beyond index 6, is switched on.
            case 1:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 4 || i == 6)
                        masks[i].SetActive(false);
                    else
                        masks[i].SetActive(true);
                break;
            case 2:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 3 || i == 6)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
            case 3:

                for (int i = 0; i < masks.Length; i++)
                    if (i == 3 || i == 5)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;

            case 4:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 0 || i == 2 || i == 5)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
            case 5:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 4 || i == 5)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
            case 6:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 4)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
            case 7:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 0 || i == 4 || i == 6)
                        masks[i].SetActive(false);
                    else
                        masks[i].SetActive(true);
                break;
            case 8:
                for (int i = 0; i < masks.Length; i++)
                    masks[i].SetActive(false);
                break;
            case 9:
                for (int i = 0; i < masks.Length; i++)
                    if (i == 5)
                        masks[i].SetActive(true);
                    else
                        masks[i].SetActive(false);
                break;
        }
    }
}
