/*
 * Places a horizontal strip of level fields so the current level lands at a fixed slot, toggles
 * left and right arrows from the strip's position, and lets the arrows push the parent ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollProgress : MonoBehaviour {
    public GameObject left;
    public GameObject right;
    public int fieldsPerScreen;
    public float oneFieldWidth;
    public int currentLvlPlace;
    public float velocity;
    private float startX;
    private ScrollRect scrollRect;

    void Start() {
        scrollRect = transform.parent.parent.GetComponent<ScrollRect>();
    }

    private void OnEnable() {
        Debug.Log("RASPORED NIVOA OnEnable currentLevelID=" + LevelController.currentLevelID);
        int index = RasporedNivoa.instance.UzmiIndexPoID(LevelController.currentLevelID);
        // Offset is (currentLvlPlace - index) * oneFieldWidth; with index 10, slot 2 and width 200
        // it is -1600, sliding the strip left.
        float newWidth = index * -oneFieldWidth;
        newWidth = newWidth + currentLvlPlace * oneFieldWidth;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(newWidth, 0);
        // The left arrow hides once localPosition.x is at or above -1100, and the right arrow
        // hides at or below -31600.
        if (800 + transform.localPosition.x >= -300) {
            left.SetActive(false);
        } else if (800 + transform.localPosition.x < -300) {
            left.SetActive(true);
        }

        if (800 + transform.localPosition.x <= -30800) {
            right.SetActive(false);
        } else if (800 + transform.localPosition.x > -30800) {
            right.SetActive(true);
        }
    }

    private void Update() {
        // Same thresholds as OnEnable, re-checked every frame while the strip moves.
        if (800 + transform.localPosition.x >= -300) {
            left.SetActive(false);
        } else if (800 + transform.localPosition.x < -300) {
            left.SetActive(true);
        }

        if (800 + transform.localPosition.x <= -30800) {
            right.SetActive(false);
        } else if (800 + transform.localPosition.x > -30800) {
            right.SetActive(true);
        }
    }

    public void ScrollLeft() {
        // Positive x velocity moves the content right, revealing earlier fields; ScrollRight uses
        // the negated value.
        scrollRect.velocity = new Vector2(velocity, 0);
    }

    public void ScrollRight() {
        scrollRect.velocity = new Vector2(-velocity, 0);
    }
}
