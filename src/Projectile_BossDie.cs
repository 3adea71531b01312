using UnityEngine;

/// <summary>
/// Multi-hit target. When health runs out it spawns explodeNum prefabs and, if lastStage, ends the
/// spawner's boss fight.
/// </summary>
public class Projectile_BossDie : Projectile_Parent
{



    public int explodeNum;
    public GameObject prefab;
    public bool lastStage;

    private GameObject instantiator;

    private Vector3 target;

    private void Start()
    {
        instantiator = GameObject.FindGameObjectWithTag("Checker");
        // The instantiator is looked up before base.Start picks the first heading.
        base.Start();
    }

    private void OnMouseDown()
    {
        Die();
    }

    private void Die()
    {
        // base.Die below takes this tap's health, so its last health releases the pieces.
        if (health <= 1)
        {
            for (int x = 0; x < explodeNum; x++)
            {
                // Pieces keep the prefab's own z, not this object's.
                Instantiate(prefab, new Vector3(transform.position.x, transform.position.y, prefab.transform.position.z), Quaternion.identity);
            }
            if(lastStage)
            {
                instantiator.GetComponent<System_Instantiator>().bossFight = false;
            }
        }
        else
        {
            // A surviving hit makes it one unit faster and sends it toward a new random point.
            Bounce();
        }
        // base.Die takes the one health a tap costs and runs the flash, scoring and destroy.
        base.Die();
    }

    private void Bounce()
    {
        speed = speed + 1;
        //Set the random target positions, clamped
        target = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));

        Vector3 vectorToTarget = target - this.transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        // Slerp clamps t to 0..1, so once speed is 1 or more the turn is immediate.
        this.transform.rotation = Quaternion.Slerp(transform.rotation, q, speed);
    }
}
