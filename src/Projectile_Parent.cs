using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for all targets. It flies along its local right axis and counts a miss when it leaves the
/// screen. A tap takes health and flashes red. At zero health it scores and is destroyed after the
/// flash.
/// </summary>
public class Projectile_Parent : MonoBehaviour
{
    public int health;
    public float speed;
    private Vector3 target;

    private GameObject checker;

    //Mr. Colors
    private Color baseColor;

    public void Start()
    {
        // Kept so the flash can restore the original colour.
        baseColor = GetComponent<Renderer>().material.color;

        // Needs one object tagged "Checker" with System_LogicCheck, System_Pause and
        // System_AudioCheck.
        checker = GameObject.FindGameObjectWithTag("Checker");

        //Set the random target positions, clamped
        // The aim point is random in the square from -1 to 1 around the world origin, at z 0.
        target = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));

        Vector3 vectorToTarget = target - this.transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        // Slerp clamps t to 0..1. With speed 1 or more the target faces the point at once; with
        // speed 0.5 it turns halfway.
        this.transform.rotation = Quaternion.Slerp(transform.rotation, q, speed);
    }

    public void Update()
    {
        //Move the Object
        transform.position += transform.right * Time.deltaTime * speed;

        //Get the position relative to the screen
        Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);

        //Check if the object is outside of the boundaries of the screen, destory the object if it is and take damage
        if (pos.y > Screen.height || pos.y < 0)
        {
            // Destroying it right away makes each escape count as exactly one miss.
            Vibration.Vibrate(25);
            checker.GetComponent<System_LogicCheck>().Missed(1);
            Destroy(gameObject);
        }
        //Else if the object left and right is outside of the screen, destory the object if it is and take damage
        else if (pos.x > Screen.width || pos.x < 0)
        {
            Vibration.Vibrate(25);
            checker.GetComponent<System_LogicCheck>().Missed(1);
            Destroy(gameObject);
        }

        //Disable the collider if anything else is not in progress
        if (checker.GetComponent<System_LogicCheck>().states != System_LogicCheck.GAME_STATE.PLAY)
        {
            // Outside PLAY, taps are ignored but the target stays visible. Movement above runs
            // in every state, including pause.
            GetComponent<Collider2D>().enabled = false;
        }
        else if (checker.GetComponent<System_Pause>().isPaused)
        {
            GetComponent<Collider2D>().enabled = false;
            GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GetComponent<Collider2D>().enabled = true;
            GetComponent<Renderer>().enabled = true;
        }
    }

    public void OnMouseDown()
    {
        Debug.Log("hit");
        Die();
    }

    public void Die()
    {
        health = health - 1;
        Vibration.Vibrate(3);
        // Scoring waits for the flash to end, 0.025 s.
        StartCoroutine(Flash(0.025f));
    }

    /// <summary>
    /// After the wait, health is checked again; only a flash that ends at zero or below scores.
    /// </summary>
    IEnumerator Flash(float flashTime)
    {

        //Start Flashing

        GetComponent<Renderer>().material.color = Color.red;


        //Wait for the flashTime
        yield return new WaitForSeconds(flashTime);

        //End Flashing

        GetComponent<Renderer>().material.color = baseColor;
        
        //Once the death timer will run out
        if (health <= 0)
        {
            //Tell the Score manager to score, play death sound, and destroy the object
            checker.GetComponent<System_LogicCheck>().Score(1);
            checker.GetComponent<System_AudioCheck>().PlayDeathSound();
            Destroy(gameObject);
        }
    }
}
