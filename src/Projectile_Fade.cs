/*
 * While the target is held, its alpha eases toward 0 each frame; on release it eases back toward
 * 1. Once alpha falls to 0.25 or below, it calls the inherited Die.
 */
using UnityEngine;

public class Projectile_Fade : Projectile_Parent
{

    public float fadeSpeed;
    public bool fading;

    private SpriteRenderer spRend;
    private Color color;

    private void Start()
    {
        spRend = GetComponent<SpriteRenderer>();
        color = spRend.color;

        base.Start();

    }

    private void Update()
    {


        if (fading)
        {
            // Lerp with a per-frame factor only nears 0 and never reaches it, hence the 0.25
            // cutoff. At fadeSpeed 2 and 60 fps, alpha goes from 1 to about 0.967.
            color.a = Mathf.Lerp(color.a, 0.0f, Time.deltaTime * fadeSpeed);
            spRend.color = color;

            if (spRend.color.a <= 0.25f)
            {
                Debug.Log("ded");
                Die();
            }

        }
        else
        {
            color.a = Mathf.Lerp(color.a, 1.0f, Time.deltaTime * fadeSpeed);
            spRend.color = color;
            if (spRend.color.a >= 1)
            {
                color.a = 1;
            }
        }

        base.Update();
    }


    private void OnMouseDown()
    {
        Debug.Log("hit");
        fading = true;
    }

	private void OnMouseUp()
	{
        fading = false;
	}
}
