/*
 * Routes break and rebuild requests to the matching breaker component on the same object, chosen
 * by substrings of the object's name. Destruction also plays the AudioSource's clip. Both requests
 * return early while IsCooldown is set. Update counts timer up while IsCooldown is set and holds
 * it at zero otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentBreaker : MonoBehaviour
{
    public float InputDelay = 3.0f;

    public float timer;

    private bool IsCooldown;
    
    // Start is called before the first frame update
    void Start() 
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(IsCooldown)
        {
            timer += Time.deltaTime;
        }
        else
        {
            IsCooldown = false;
            timer = 0;
        }
        
    }

    public void Destruction()
    {
        // The sound plays before the cooldown check, so it plays even when the break is skipped.
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                    

        if (IsCooldown)
            return;

        // The tests run top to bottom and the first match wins. A name containing both
        // "HockeyTable" and "Table" therefore goes to HockyTableBreaker.
        if (gameObject.name.Contains("LeftDoor"))
        {
            GetComponent<LeftDoorBreak>().Destruction();
        }
        else if (gameObject.name.Contains("RightDoor"))
        {
            GetComponent<RightDoorBreak>().Destruction();
        }
        else if (gameObject.name.Contains("HockeyTable"))
        {
            GetComponent<HockyTableBreaker>().Destruction();
        }
        else if (gameObject.name.Contains("Stove"))
        {
            GetComponent<StoveBreaker>().Destruction();
        }
        else if (gameObject.name.Contains("Wall-Destructable"))
        {
            GetComponent<WallBreaker>().Destruction();
        }
        else if (gameObject.name.Contains("Wall-Electric"))
        {
            GetComponent<ElectricBreaker>().Destruction();
        }
        else if (gameObject.name.Contains("Window"))
        {
            GetComponent<WindowBreaker>().Destruction();
        }
        else if (gameObject.name.Contains("Fridge"))
        {
            // Fridge, MailBox, Table, PoolTable, BeerBottle and Small Tree all use
            // ObjectBreakerParent, the same component as the final fallback.
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else if (gameObject.name.Contains("MailBox"))
        {
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else if (gameObject.name.Contains("Table"))
        {
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else if (gameObject.name.Contains("PoolTable"))
        {
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else if (gameObject.name.Contains("BeerBottle"))
        {
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else if (gameObject.name.Contains("Small Tree"))
        {
            GetComponent<ObjectBreakerParent>().Destruction();
        }
        else
        {
            // Any other name falls back to ObjectBreakerParent. That component must then be
            // present, or GetComponent returns null and the call throws.
            GetComponent<ObjectBreakerParent>().Destruction();
        }
    }

    /// <summary>
    /// Rebuild uses the same order and fallback as Destruction but lists names explicitly only up
    /// to MailBox. Every other name reaches ObjectBreakerParent.Rebuild, so table, bottle and tree
    /// objects still rebuild through it.
    /// </summary>
    public void Rebuild()
    {
        if (IsCooldown)
            return;

        if (gameObject.name.Contains("LeftDoor"))
        {
            // A door rebuild shows the solid door again only if every tagged piece accepts the
            // rebuild.
            GetComponent<LeftDoorBreak>().Rebuild();
        }
        else if (gameObject.name.Contains("RightDoor"))
        {
            GetComponent<RightDoorBreak>().Rebuild();
        }
        else if (gameObject.name.Contains("HockeyTable"))
        {
            GetComponent<HockyTableBreaker>().Rebuild();
        }
        else if (gameObject.name.Contains("Stove"))
        {
            GetComponent<StoveBreaker>().Rebuild();
        }
        else if (gameObject.name.Contains("Wall-Destructable"))
        {
            GetComponent<WallBreaker>().Rebuild();
        }
        else if (gameObject.name.Contains("Wall-Electric"))
        {
            GetComponent<ElectricBreaker>().Rebuild();
        }
        else if (gameObject.name.Contains("Window"))
        {
            GetComponent<WindowBreaker>().Rebuild();
        }
        else if (gameObject.name.Contains("Fridge"))
        {
            GetComponent<ObjectBreakerParent>().Rebuild();
        }
        else if (gameObject.name.Contains("MailBox"))
        {
            GetComponent<ObjectBreakerParent>().Rebuild();
        }
        else
        {
            GetComponent<ObjectBreakerParent>().Rebuild();
        }
    }
}
