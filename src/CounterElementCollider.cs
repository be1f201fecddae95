/*
 * While HintWithAssets.hintPlaying is 2, enables at most one collider in counterElements each
 * frame, chosen by HintWithAssets.currentStep, and disables the rest; otherwise it leaves the
 * colliders as they are.
 */
using UnityEngine;

public class CounterElementCollider : MonoBehaviour
{
	public Collider[] counterElements;

	private void Start()
	{
	}

	private void Update()
	{
		if (HintWithAssets.hintPlaying != 2)
		{
            return;
        }
        // -1 matches no index, so a step outside 3 to 11 disables every collider. Example: step 6
        // sets 2, so only counterElements[2] stays enabled.
        int num = -1;
        if (HintWithAssets.currentStep == 3)
        {
            num = 1;
            counterElements[1].enabled = true;
        }
        else if (HintWithAssets.currentStep == 4)
        {
            num = 0;
        }
        else if (HintWithAssets.currentStep == 5)
        {
            num = 1;
        }
        else if (HintWithAssets.currentStep == 6)
        {
            num = 2;
        }
        else if (HintWithAssets.currentStep == 7)
        {
            num = 0;
        }
        else if (HintWithAssets.currentStep == 8)
        {
            num = 0;
        }
        else if (HintWithAssets.currentStep == 9)
        {
            num = 1;
        }
        else if (HintWithAssets.currentStep == 10)
        {
            num = 2;
        }
        else if (HintWithAssets.currentStep == 11)
        {
            num = 2;
        }
        for (int i = 0; i < counterElements.Length; i++)
        {
            counterElements[i].enabled = (i == num);
        }
	}
}
