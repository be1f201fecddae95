/*
 * Click-to-move for a character on a horizontal plane. Pressing or holding the left button casts a
 * ray from the camera onto a plane through the character, turns the character to face the hit
 * point and makes that point the destination. Update then walks it there at 3 units per second and
 * stops within 0.5 units.
 */
using UnityEngine;

public class moveOnMouseClick : MonoBehaviour {

     private Transform myTransform;
 
     private Vector3 destinationPosition;
 
     private float destinationDistance;
 
     public float moveSpeed;
 
    private void Start(){
         myTransform = transform;
 
         destinationPosition = myTransform.position;//We set the desitnation to our current position, so that when the game starts, character won't move.
     }
 
    private void Update(){
         destinationDistance = Vector3.Distance(destinationPosition, myTransform.position);//We calculate the distance between the destination and our character.
 
         // At exactly 0.5 neither branch runs and moveSpeed keeps its last value.
         if (destinationDistance < 0.5f){
             moveSpeed = 0.0f;
         }
         else if (destinationDistance > 0.5f){
             moveSpeed = 3;
         }
 
         // hotControl 0 means no IMGUI control owns the mouse, so clicks on GUI elements do not
         // move the character.
         if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0){
             // The plane faces up and passes through the character, so targets keep its current
             // height.
             Plane playerPlane = new Plane(Vector3.up, myTransform.position);
             Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
             float hitdist = 0.0f;
             if (playerPlane.Raycast(ray, out hitdist)){
                 Vector3 targetPoint = ray.GetPoint(hitdist);
                 destinationPosition = ray.GetPoint(hitdist);
                 Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
                 myTransform.rotation = targetRotation;
             }
         }
         else if (Input.GetMouseButton(0) && GUIUtility.hotControl == 0){
             Plane playerPlane = new Plane(Vector3.up, myTransform.position);
             Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
             float hitdist = 0.0f;
 
             if (playerPlane.Raycast(ray, out hitdist)){
                 Vector3 targetPoint = ray.GetPoint(hitdist);
                 destinationPosition = ray.GetPoint(hitdist);
                 Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
                 myTransform.rotation = targetRotation;
             }
         }
 
         // Uses the distance measured before this frame's click, so a click made while within 0.5
         // units starts movement on the next frame.
         if (destinationDistance > 0.5f){
             myTransform.position = Vector3.MoveTowards(myTransform.position, destinationPosition, moveSpeed * Time.deltaTime);
         }
     }
 }
