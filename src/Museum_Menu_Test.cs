using UnityEngine;

/// <summary>
/// Swipe test: the object tagged "Museum" is shifted by the x distance between press and release.
/// </summary>
public class Museum_Menu_Test : MonoBehaviour
{

    public GameObject museumBase;
    private Vector3 tempPos;

    private Vector3 startPosition = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;


    private void Start()
    {
        // Replaces any inspector value; an object tagged "Museum" must exist.
        museumBase = GameObject.FindGameObjectWithTag("Museum");
    }

    private void Update()
    {
        //If the Left Mouse button is pressed, set the position to the OnMouseDown location
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A tap leaves both points equal and unreset, so a new press drops the old end point.
            endPosition = Vector3.zero;
        }

        //If the Left Mouse button is not press, set the position to the OnMouseUp location
        if (Input.GetMouseButtonUp(0))
        {
            endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        //If not on the same spot, then it's dragging
        if (startPosition != endPosition && startPosition != Vector3.zero && endPosition != Vector3.zero)
        {
            // The shift lasts one frame because both points are reset afterwards. With dif 2 at 60
            // fps the object moves about 0.033 units. A swipe of 0.5 units or less reuses the
            // previous tempPos.
            float dif = endPosition.x - startPosition.x;


            //Test Direction using OnMouseDown and OnMouseUp, check the x coords
            if (dif > 0.5f || dif < -0.5f)
            {
                if (startPosition.x < endPosition.x)
                {
                    print("Left to Right");
                    tempPos = new Vector3(dif, 0);
                }
                else
                {
                    print("Right to Left");
                    tempPos = new Vector3(dif, 0);
                }
            }

            //Drag the object
            museumBase.transform.position += tempPos * Time.deltaTime;
            //Clean up position
            startPosition = endPosition = Vector3.zero;
        }
    }
}
