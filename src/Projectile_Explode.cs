using UnityEngine;

/// <summary>
/// On its last hit it releases explodeNum copies of the prefab at its position.
/// </summary>
public class Projectile_Explode : Projectile_Parent
{



    public int explodeNum;
    public GameObject prefab;

    private void Update()
    {
        base.Update();
    }

    private void OnMouseDown()
    {
        Die();
    }

    private void Die()
    {
        // base.Die below takes this tap's health, so a target on its last health explodes.
        if (health <= 1)
        {
            for (int x = 0; x < explodeNum; x++)
            {
                GameObject newInstance = Instantiate(prefab, transform.position, Quaternion.identity);
                SpriteRenderer spRend = newInstance.GetComponent<SpriteRenderer>();
                // Each piece is drawn one sorting step above the previous one, so they stack in
                // spawn order.
                spRend.sortingOrder = spRend.sortingOrder + x;
            }
        }
        base.Die();
    }
}
