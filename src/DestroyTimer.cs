/*
 * Fades the object's material out over the second half of its lifetime and then destroys the
 * object, with time counted from its first Update.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour
{
    public float TimeToDestroy = 5.0f;
    private float halfTimeToDestroy;
    private float timer;

    Material mat;

    // Start is called before the first frame update
    void Start()
    {
        halfTimeToDestroy = TimeToDestroy / 2;
        mat = gameObject.GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= TimeToDestroy)
        {
            Destroy(gameObject);
        }
        // With the default 5 s, fading begins at 2.5 s. Alpha then drops by 0.01 per frame, not
        // per second, and stops once it is at or below 0.01.
        if (timer >= halfTimeToDestroy)
        {
            float alpha = mat.color.a;
            if (alpha <= 0.01)
                return;
            Color faded = new Color(mat.color.r, mat.color.g, mat.color.b, alpha - 0.01f);
            mat.color = faded;
        }
        
    }
}
