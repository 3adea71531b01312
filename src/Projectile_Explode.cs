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
        health = health - 1;
        if (health <= 0)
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
