/*
 * Cycles four objects of a slot puzzle on each Click and slides them into their new slots; when
 * the objects' names read "1", "2", ... in list order, Delay finishes the level. Colliders under
 * the parent and the background are off while objects move and come back on when the slide ends,
 * until a restart sets hintActivated. RestartAndActivateListeners restores the order saved in
 * Start and each object's PuzzleTracker start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivatorZalvoza : MonoBehaviour
{
  public List<GameObject> listOfAllElements;
  Vector3 middPosition;
  GameObject middObject;
  int counter;
  bool rotate;
  Vector3 pos1;
  Vector3 pos2;
  Vector3 pos3;
  Vector3 pos4;
  int obj1;
  int obj2;
  int obj3;
  int obj4;
  float speed;
  public GameObject background;
  List<GameObject> startObjectsOrder;
  bool hintActivated;

  void Start()
  {
    // Shallow copy of the scene order; the restart rebuilds the list from it, so Start must run
    // before any Click reorders the elements.
    startObjectsOrder = new List<GameObject>(listOfAllElements);
  }

  public void RestartAndActivateListeners()
  {
    // Once this is set, EnableColliders does nothing, so colliders switched off by a later click
    // stay off.
    hintActivated = true;
    listOfAllElements = new List<GameObject>(startObjectsOrder);
    foreach (var item in listOfAllElements)
    {
      item.transform.localPosition = item.GetComponent<PuzzleTracker>().startPosition;
    }

    foreach (var item in GetComponentsInChildren<ObjectClickEvents>())
    {
      item.ActivateListenerOnClick(1);
    }
  }

  void Update()
  {
    if (rotate == true)
    {
      // speed is the Lerp factor and grows by 0.02 per frame, so the objects snap to their targets
      // after about 20 frames, whatever the distance or frame rate.
      speed += 0.02f;
      listOfAllElements[obj2].transform.position = Vector3.Lerp(listOfAllElements[obj2].transform.position, pos2, speed);
      listOfAllElements[obj1].transform.position = Vector3.Lerp(listOfAllElements[obj1].transform.position, pos1, speed);
      listOfAllElements[obj3].transform.position = Vector3.Lerp(listOfAllElements[obj3].transform.position, pos3, speed);
      listOfAllElements[obj4].transform.position = Vector3.Lerp(listOfAllElements[obj4].transform.position, pos4, speed);
      if (speed > 0.4f)
      {
        listOfAllElements[obj2].transform.position = pos2;
        listOfAllElements[obj1].transform.position = pos1;
        listOfAllElements[obj3].transform.position = pos3;
        listOfAllElements[obj4].transform.position = pos4;
        rotate = false;
        speed = 0;
        EnableColliders();
      }
    }
  }
  /// <summary>
  /// Targets are read before the list is cycled, so each object ends at the position of the slot it
  /// now occupies. With A, B, C, D at obj1..obj4, afterwards obj1 holds B, obj2 holds D, obj3 holds
  /// A and obj4 holds C, and B slides to A's old place.
  /// </summary>
  public void Click(int obj1, int obj2, int obj3, int obj4)
  {
    DisableColliders();
    speed = 0;
    rotate = true;
    pos3 = listOfAllElements[obj3].gameObject.transform.position;
    pos1 = listOfAllElements[obj1].gameObject.transform.position;
    pos2 = listOfAllElements[obj2].gameObject.transform.position;
    pos4 = listOfAllElements[obj4].gameObject.transform.position;

    this.obj1 = obj1;
    this.obj2 = obj2;
    this.obj3 = obj3;
    this.obj4 = obj4;
    middObject = listOfAllElements[obj2].gameObject;
    listOfAllElements[obj2] = listOfAllElements[obj4].gameObject;
    listOfAllElements[obj4] = listOfAllElements[obj3].gameObject;
    listOfAllElements[obj3] = listOfAllElements[obj1].gameObject;
    listOfAllElements[obj1] = middObject;
    // Solved only when element i is named i+1 for every i; the first mismatch returns before Delay
    // starts.
    for (int i = 0; i < listOfAllElements.Count; i++)
    {
      var temp = (i + 1).ToString();
      if (listOfAllElements[i].name.Equals(temp) == false)
      {
        return;
      }
    }
    StartCoroutine(Delay());
  }

  IEnumerator Delay()
  {
    LevelController.instance.useHintBtn.interactable = false;
    DisableColliders();
    yield return new WaitForSeconds(1.5f);
    rotate = false;
    transform.parent.GetComponent<Animator>().SetBool("Front", false);
    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
    
    // FinishLevel is called on the Level three parents up, and only while Level.doorOpened is
    // false.
    if (Level.doorOpened == false)
        transform.parent.parent.parent.GetComponent<Level>().FinishLevel();
    LevelController.instance.useHintBtn.interactable = true;
  }

  public void Finish()
  {
    // Stops the slide where it is, without snapping to the targets or re-enabling colliders.
    rotate = false;
  }
  public void DisableColliders()
  {
    foreach (var child in transform.parent.GetComponentsInChildren<Collider>())
    {
        child.enabled = false;
    }
    background.GetComponent<Collider>().enabled = false;
    Debug.Log("disabled");
  }
  public void EnableColliders()
  {
    if (hintActivated == false)
    {
      foreach (var child in transform.parent.GetComponentsInChildren<Collider>())
      {
          child.enabled = true;
      }
      background.GetComponent<Collider>().enabled = true;
      Debug.Log("enabled");
    }
  }
}
