/*
 * Represents one board as a fixed array of book slots, indexed bottom to top, where the highest
 * occupied slot counts as the top book. Books are only ever appended above the highest slot or
 * removed from it. PlaceBookToNextPlace enforces increasing velicina values up the stack and
 * returns this board on success or null on refusal. On the main board, every successful placement
 * runs CheckOrder, which finishes the level once all six slots hold values 1 to 6 in order.
 */
using UnityEngine;
using UnityEngine.Events;

public class Plocice5_3 : MonoBehaviour
{
    [HideInInspector]
    public static float[] positionsY = { -2.596f, -2.183f, -1.8f, -1.451f, -1.132f, -0.85f, -0.35f};
    public float positionXForLocalBooks;
    public bool glavnaPloca = false;
    public UnityEvent onFinish;
     public GameObject[] positionsTaken = new GameObject[6];

    /// <summary>
    /// Start copies the Inspector-set contents here so that Restart can restore them.
    /// </summary>
    GameObject[] positionsTakenRestart = new GameObject[6];
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0;i<positionsTaken.Length ;i++)
        {
            positionsTakenRestart[i] = positionsTaken[i];
        }
    }

    public void Restart()
    {
        for (int i = 0; i < positionsTakenRestart.Length; i++)
        {
            positionsTaken[i] = positionsTakenRestart[i];
        }
    }
    /// <summary>
    /// The loop handles only the first empty slot: it places or refuses there and returns. Occupied
    /// slots are skipped, and a full board reaches the last index and returns null.
    /// </summary>
    public GameObject PlaceBookToNextPlace (GameObject obj)
    {
        
      for(int  i=0;i < positionsTaken.Length;i++) // >>> protrcimo kroz niz da bih videli koja pozicija je je prazna
        {
            if (i == 0 && positionsTaken[i] == null) //>>> Ako je nulta na ploci tj. ako je ploca prazna uradi ovo
            {
                positionsTaken[i] = obj;

                obj.transform.localPosition = new Vector3(positionXForLocalBooks,positionsY[i],obj.transform.localPosition.z);
                CheckOrder();
                return this.gameObject;
            }
            else if((i > 0)&& (positionsTaken[i] == null))
            {
                // Example: with value 3 below the first empty slot, a book with value 2 is refused
                // and one with value 4 is placed.
                if(positionsTaken[i-1].GetComponent<Book5_3>().velicina <obj.GetComponent<Book5_3>().velicina)
                {
                    positionsTaken[i] = obj;
                    obj.transform.localPosition = new Vector3(positionXForLocalBooks, positionsY[i], obj.transform.localPosition.z);
                    CheckOrder();
                    return this.gameObject;
                } else
                {
                    return null;
                }

            }
            else if(i == positionsTaken.Length-1)
            {
                return null;
            }
        }
        return null;
        

    }
    /// <summary>
    /// Returns the position one slot above the first empty slot, with z 8. Example: if slot 2 is
    /// the first empty one, the Y is positionsY[3] = -1.451. A full board gives Vector3.zero.
    /// </summary>
    public Vector3 GetNextPosition()
    {
        
       for(int i=0;i<positionsTaken.Length;i++)
        {
            
            if(positionsTaken[i] == null)
            {
              
                return new Vector3(positionXForLocalBooks, positionsY[i + 1],8);
            }
        }
        return Vector3.zero; 
    }
    /// <summary>
    /// Scans from the top down and returns the highest occupied slot, or null when the board is
    /// empty. This is the same result as GetLastBook.
    /// </summary>
    public GameObject GetTopPosition() // >>> Zbog hinta da mi odredi koja knjiga treba da nam osijati osrtale
    {
        for (int i = positionsTaken.Length - 1; i >= 0; i--)
        {
            if(positionsTaken[i]!= null)
            {
                return positionsTaken[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Acts only on the main board, and returns at the first empty slot or the first slot i whose
    /// value is not i+1. The Level it finishes must sit three parents above this board.
    /// </summary>
    void CheckOrder()
    {
        if(glavnaPloca == true)
        {
            for(int i=0;i< positionsTaken.Length;i++)
            {
                if((positionsTaken[i] == null) || (positionsTaken[i].GetComponent<Book5_3>().velicina != (i+1)))
                {
                    return;
                }
            }
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
            onFinish.Invoke();
            this.transform.parent.parent.parent.GetComponent<Level>().FinishLevel();
        }
    }

    public GameObject GetLastBook()
    {
        for (int i = positionsTaken.Length - 1; i >= 0; i--)
        {
            
            if (positionsTaken[i] != null)
            {
                return positionsTaken[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Clears only the highest occupied slot, and does nothing on an empty board.
    /// </summary>
    public void RemoveLastBook()
    {
        for (int i = positionsTaken.Length - 1; i >= 0; i--)
        {
            
            if (positionsTaken[i] != null)
            {
                positionsTaken[i] =null;
                return ;
            }
        }
    }
}
