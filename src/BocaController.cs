/*
 * Runs one mixing bottle in a colour puzzle. SetBoca takes primary colour ids 1–3 from the
 * selected Boca and shows the first colour. A second, different id hides the bottle and turns on
 * one of three result objects through PomesajBoje. Reset and its callers return bottles to empty
 * and clear the cauldron's trigger records. Boca.selected and the static selectedBocica are shared
 * by every instance, and most handlers clear them once used. Pressed must run before OnDraging,
 * because dragging moves by the pointer's change since the last stored point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

 public class BocaController : MonoBehaviour {
        /// <summary>
        /// Each slot holds a colour id, or -1 while empty; Start, Reset and PomesajBoje set both
        /// back to -1.
        /// </summary>
        public int idPrvaBoca, idDrugaBoca;
        public GameObject zelena, ljubicanstvena, narandzasta;
        public Sprite plava, zuta, crvena;
        public GameObject prvaBojaObj;
        /// <summary>
        /// Static, so only one bottle is picked across all instances; ResetColor acts only on the
        /// instance stored here.
        /// </summary>
        public static GameObject selectedBocica;
        public GameObject kazan;
        public int idDobijeneBoce;
        public bool bocaRelesed;
        /// <summary>
        /// Invoked after every SetBoca call, even when a repeated first colour changed nothing.
        /// </summary>
        public UnityEvent onNextBoja;

    // Start is called before the first frame update
    void Start()
        {
            idPrvaBoca = -1;
            idDrugaBoca = -1;
            bocaRelesed = false;
            startPos = transform.position;
            selectedBocica = null;
        }

        /// <summary>
        /// Pairs map to results regardless of order: 1 and 2 give result 1 (zelena), 1 and 3 give 2
        /// (ljubicanstvena), 2 and 3 give 3 (narandzasta). Two different ids from 1–3 match exactly
        /// one branch; other ids match none, and idDobijeneBoce keeps its earlier value. The bottle
        /// then deactivates itself.
        /// </summary>
        private void PomesajBoje()
        {
            if ((idPrvaBoca == 1 || idPrvaBoca == 2) && (idDrugaBoca == 1 || idDrugaBoca == 2))
            {
                idDobijeneBoce = 1;
                zelena.SetActive(true);
            }
            else if ((idPrvaBoca == 1 || idPrvaBoca == 3) && (idDrugaBoca == 1 || idDrugaBoca == 3))
            {
                idDobijeneBoce = 2;
                ljubicanstvena.SetActive(true);
            }
            else if ((idPrvaBoca == 2 || idPrvaBoca == 3) && (idDrugaBoca == 2 || idDrugaBoca == 3))
            {
                idDobijeneBoce = 3;
                narandzasta.SetActive(true);
            }
            
            idPrvaBoca = -1;
            idDrugaBoca = -1;
            selectedBocica = null;
            Debug.Log("dobijena boca = " + idDobijeneBoce);
            Debug.Log("id prva=" + idPrvaBoca + " id druga=" + idDrugaBoca);
            gameObject.SetActive(false);
        }

        public void SetBoca(int id)
        {
            // Cleared first, so the selection is consumed even when the id is ignored below.
            Boca.selected = null;
            
            // An empty first slot takes any id, and every id other than 1 or 2 shows the crvena
            // sprite.
            if(idPrvaBoca == -1)
            {
                idPrvaBoca = id;
                if (id == 1)
                {
                    prvaBojaObj.GetComponent<SpriteRenderer>().sprite = plava;
                }
                else if (id == 2)
                {
                    prvaBojaObj.GetComponent<SpriteRenderer>().sprite = zuta;
                }
                else
                {
                    prvaBojaObj.GetComponent<SpriteRenderer>().sprite = crvena;
                }
                

                Debug.Log("KLIK NA PRAZNU BOCU SA BOJOM");
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.POURING_COLORS);
            }
            else if(id != idPrvaBoca)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.POURING_COLORS);
                prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                idDrugaBoca = id;
                PomesajBoje();
            }
            onNextBoja.Invoke();
        }

        public void Click()
        {
            // Only a selected object named "boca" is poured; mixed bottles go through ResetOnClick
            // and FinalPlaseClick.
            if (Boca.selected != null && Boca.selected.name.Equals("boca"))
                SetBoca(Boca.selected.GetComponent<Boca>().idBoce);
        }

        /// <summary>
        /// A finished mix deactivates its controller, and GetComponentsInChildren skips inactive
        /// objects by default, so such controllers are reached in the second pass through objects
        /// tagged "pair".
        /// </summary>
        public void ResetAllNotDone()
        {
            Debug.Log("<><><><><>zove se reset all not done");

            foreach (BocaController bc in transform.parent.GetComponentsInChildren<BocaController>())
            {
                if (bc.gameObject.activeInHierarchy)
                {
                    Debug.Log("<><><><><> resetuje se " + bc.gameObject.name);
                    bc.Reset();
                    bc.prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                }            
            }

            GameObject[] gotove = GameObject.FindGameObjectsWithTag("pair");
            foreach (GameObject g in gotove)
            {
                g.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                g.GetComponent<Boca>().bocaController.GetComponent<BocaController>().prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                Debug.Log("<><><><><> resetuje se gotova" + g.gameObject.name);
            }
        }

        /// <summary>
        /// Leaves prvaBojaObj's sprite as it is; callers that need it blank clear it themselves,
        /// and after a mix SetBoca has already nulled it.
        /// </summary>
        public void Reset()
        {
            gameObject.SetActive(true);

            zelena.SetActive(false);
            ljubicanstvena.SetActive(false);
            narandzasta.SetActive(false);

            GetComponent<SpriteRenderer>().enabled = true;
            GetComponent<BoxCollider>().enabled = true;
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

            idPrvaBoca = -1;
            idDrugaBoca = -1;


            // Forgets the object the cauldron's trigger components last recorded, so the washed
            // bottle no longer counts as being in it.
            foreach(OnTriggerEnterEvent ev in kazan.GetComponents<OnTriggerEnterEvent>())
            {
                ev.otherObj = null;
            }

        Debug.Log("OVDE IDE ZVUK Ispiranje boce u kazanu sa vodom <<<<");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.WASHING_BOTTLE);
        }

        public  void ResetOnClick()
        {
        Debug.Log(Boca.selected != null);
            if(Boca.selected!=null)
            {
                if ( Boca.selected.name.Equals("pomesana1") || Boca.selected.name.Equals("pomesana2") || Boca.selected.name.Equals("pomesana3"))
                {
                    // Resets the controller that owns the selected mixed bottle, which need not be
                    // this one.
                    Boca.selected.GetComponent<Boca>().bocaController.GetComponent<BocaController>().Reset();
                    Boca.selected = null;
                }
            }
        }

        /// <summary>
        /// Fires the reaction of each OnTriggerEnterObj on bojaObjekat that recorded the selected
        /// mixed bottle, with one achievement sound per match. The selection is cleared whether or
        /// not any component matched.
        /// </summary>
        public void FinalPlaseClick(GameObject bojaObjekat)
        {
            if (Boca.selected != null)
            {
                if (Boca.selected.name.Equals("pomesana1") || Boca.selected.name.Equals("pomesana2") || Boca.selected.name.Equals("pomesana3"))
                {                    
                    OnTriggerEnterObj[] ontrigerObj = bojaObjekat.GetComponents<OnTriggerEnterObj>();
                    
                    foreach (OnTriggerEnterObj oToe in ontrigerObj)
                    {
                        if (oToe.otherObjEnter == Boca.selected)
                        {
                            oToe.onOtherEnter.Invoke();
                            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ACHIEVEMENT);
                        }
                    }

                    Boca.selected = null;



                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if(other.GetComponent<Boca>() != null)
            {
                other.GetComponent<Boca>().SetEntered(true, gameObject);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if(other.GetComponent<Boca>() != null)
            {
                other.GetComponent<Boca>().SetEntered(false, null);
            }
        }

        Vector3 oldPosition;

        public void Pressed()
        {
            // The z value is the depth from camera to object, so ScreenToWorldPoint lands on the
            // object's own plane.
            Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            oldPosition = Camera.main.ScreenToWorldPoint(tach);
        }

        public void OnDraging()
        {
            Vector3 tach = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
            Vector3 trenutnaPozicija = Camera.main.ScreenToWorldPoint(tach);

            // Moves by the pointer's change and not to the pointer, so the grab point stays under
            // the cursor: if the pointer's world x goes from 1.0 to 1.25, the bottle shifts 0.25
            // right. Zeroing z keeps its depth.
            Vector3 novaPozicija = trenutnaPozicija - oldPosition;
            novaPozicija.z = 0;
            transform.position += novaPozicija;

            oldPosition = trenutnaPozicija;
        }

        private Vector3 startPos;

        public void ResetPosition()
        {
            transform.position = startPos;
        }

        public void ResetColor()
        {
            // Only the bottle stored by ClickBocica reacts; other instances wired to the same
            // event do nothing.
            if(selectedBocica != null && selectedBocica == gameObject)
            {
                prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
                Reset();
                selectedBocica = null;
            }
        }

        public void ClickBocica()
        {
            // Picking a bottle clears Boca.selected, so the two selections are not held at once.
            selectedBocica = gameObject;
            Boca.selected = null;
        }

        public void ClearBocica()
        {
            selectedBocica = null;
        }

        /// <summary>
        /// Unlike ResetColor, this resets the bottle whether or not it was selected.
        /// </summary>
        public void ResetOnRelease()
        {
            prvaBojaObj.GetComponent<SpriteRenderer>().sprite = null;
            Reset();
            selectedBocica = null;
        }

    public void ActivateListeneronNextBoja(int index)
    {
        // RuntimeOnly makes the persistent listener at this index fire during play; Off mutes it.
        onNextBoja.SetPersistentListenerState(index, UnityEventCallState.RuntimeOnly);
    }

    public void DeactivateListeneronNextBoja(int index)
    {
        onNextBoja.SetPersistentListenerState(index, UnityEventCallState.Off);
    }
}
