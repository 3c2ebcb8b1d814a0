/*
 * Plays a scripted list of scene effects once something triggers it. Awake prepares each listed
 * container by name: physics parts are made kinematic, animators switched off, and Enable or
 * Disable containers set to the opposite of their later state. ExecuteDynamicObject starts a
 * one-shot coroutine that walks the list in order, waiting each entry's DelayTime before running
 * the action chosen by its Type: explosion force, physics, animator, a pooled particle or toggling
 * the container. The child searches fill the shared objectForWork list, which each action replaces
 * before use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TriggerData : MonoBehaviour {
    public List<TriggerStruct> listOfSettings = new List<TriggerStruct>();
    private int indexList;
    private float timeDelay;
    /// <summary>
    /// Scratch list filled by GetChilds and GetChildsWithComponent; each caller assigns a new list
    /// first so results from an earlier search are not mixed in.
    /// </summary>
    private List<GameObject> objectForWork = new List<GameObject>();
    private GameObject exp;
    private bool started;
    #region set whit parents
    private static Dictionary<string, int> bu;
    #endregion

    private void Awake()
    {
        for (int i = 0; i < listOfSettings.Count; i++)
        {
            // Name checks are case-sensitive substring tests and are independent, so a container
            // whose name matches several keywords gets each preparation.
            if (listOfSettings[i].Container.name.Contains("Explosion") ||
                listOfSettings[i].Container.name.Contains("ActivatePhysics"))
            {
                SetRigidbodyKinematic(listOfSettings[i].Type.ToString(),
                listOfSettings[i].Container);
            }

            if (listOfSettings[i].Container.name.Contains("ActivateAnimator"))
            {
                SetAnimatorFalse(listOfSettings[i].Type.ToString(), listOfSettings[i].Container);
            }

            // Containers to be enabled start hidden and ones to be disabled start shown, so the
            // later Enabled or Disabled step changes what is seen.
            if (listOfSettings[i].Container.name.Contains("Enable"))
            {
                listOfSettings[i].Container.SetActive(false);
            }

            if (listOfSettings[i].Container.name.Contains("Disable"))
            {
                listOfSettings[i].Container.SetActive(true);
            }
        }
    }

    private void SetAnimatorFalse(string type, GameObject container)
    {
        objectForWork = new List<GameObject>();

        GetChildsWithComponent(type, container.transform);
        foreach (GameObject go in objectForWork)
        {
            Animator anim = go.GetComponent<Animator>();
            if (anim != null)
            {
                anim.enabled = false;
            }
        }

    }

    private void SetRigidbodyKinematic(string type, GameObject container)
    {
        objectForWork = new List<GameObject>();

        GetChildsWithComponent(type, container.transform);
        foreach (GameObject go in objectForWork)
        {
            Rigidbody rigidbody = go.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                rigidbody.isKinematic = true;
            }
        }
    }

    public void ExecuteDynamicObject()
    {
        // started makes the sequence one-shot; later calls, for example from a second break,
        // return at once.
        if (started)
        {
            return;
        }
        started = true;
        StartCoroutine(StartDynamicObject());
    }

    IEnumerator StartDynamicObject()
    {
        // indexList and timeDelay are fields and are never reset, so the list runs once: a second
        // call of ExecuteDynamicObject does nothing.
        while (indexList < listOfSettings.Count)
        {
            // Each delay is counted from the end of the previous step in scaled time, so
            // Time.timeScale = 0 holds the sequence. Example: delays 1 and 0.5 run the second
            // action about 1.5 s after the start, plus the frames yielded between steps.
            while (timeDelay < listOfSettings[indexList].DelayTime)
            {
                timeDelay += Time.deltaTime;
                yield return null;
            }
            // function execution
            switch (listOfSettings[indexList].Type.ToString())
            {
                // Dispatch is on the Type's string form; an unmatched name runs nothing but still
                // advances to the next entry.
                case "Explosion":
                    Explosion(listOfSettings[indexList].Container.transform,
                        listOfSettings[indexList].RadiusExplosion,
                        listOfSettings[indexList].ForceExplosion);
                    break;
                case "ActivatePhysics":
                    ActivatePhysics(listOfSettings[indexList].Type.ToString(),
                        listOfSettings[indexList].Container,
                        listOfSettings[indexList].NotAllPhysics);
                    break;
                case "ActivateAnimator":
                    ActivateAnimator(listOfSettings[indexList].Type.ToString(),
                        listOfSettings[indexList].Container);
                    break;
                case "SystemParticle":
                    SystemParticle(listOfSettings[indexList].ParticleSystem,
                        listOfSettings[indexList].Container,
                        listOfSettings[indexList].DestroyTime);
                    break;
                case "Enabled":
                    Enable(listOfSettings[indexList].Container);
                    break;
                case "Disabled":
                    Disable(listOfSettings[indexList].Container);
                    break;
                default:
                    break;
            }

            timeDelay = 0;
            indexList++;
            // One frame passes between entries even when the next delay is 0.
            yield return null;
        }
    }

    private void SystemParticle(GameObject systemParticle, GameObject container, float destroyTime)
    {
        // When the pool has no free object the particle step is skipped.
        exp = PoolingScript.current.GetExplosionObject();
        if (exp == null)
            return;

        exp.transform.parent      = container.transform;
        exp.transform.localPosition    = Vector3.zero;
        exp.transform.localEulerAngles = Vector3.zero;
        exp.SetActive(true);
        exp.GetComponent<ParticleScale>().StartParticle();

        // The destroyTime argument is ignored, and the pooled object goes back after a fixed 2 s.
        // The coroutine keeps its own object, so a second particle started within those 2 s does
        // not keep the first from going back to the holder.
        StartCoroutine(DestroySystemParticle(PoolingScript.current.explosionHolder.gameObject, 2));
    }

    IEnumerator DestroySystemParticle(GameObject container, float destroyTime)
    {
        // After the wait the object is moved back under the given holder and hidden.
        GameObject particle = exp;
        yield return new WaitForSeconds(destroyTime);
        particle.transform.parent = container.transform;
        particle.SetActive(false);
    }

    private void Explosion(Transform explosionPosition, float radius, float force)
    {
        Vector3 explosionPos = explosionPosition.position;
        // Every collider in the radius counts, so a body with several colliders receives the force
        // once per collider; the upward modifier of 6 shifts the apparent explosion point down so
        // bodies are thrown upward.
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

        foreach (Collider hit in colliders)
        {
            if (hit.rigidbody)
            {
                hit.rigidbody.isKinematic = false;
                hit.rigidbody.AddExplosionForce(force, explosionPos, radius, 6F);
            }
        }
    }

    private void ActivatePhysics(string type, GameObject container, bool allPhysics)
    {
        objectForWork = new List<GameObject>();

        // allPhysics receives the entry's NotAllPhysics flag: false searches the whole subtree,
        // true only the container's direct children.
        if (!allPhysics)
        {
            GetChildsWithComponent(type, container.transform);
        }
        else
        {
            GetChilds(type, container.transform);
        }

        foreach (GameObject go in objectForWork)
        {
            Rigidbody rigidbody = go.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                rigidbody.isKinematic = false;
                rigidbody.useGravity = true;
            }
        }
    }

    /// <summary>
    /// Non-recursive: only direct children with a Rigidbody are added, and only for type
    /// ActivatePhysics.
    /// </summary>
    private void GetChilds(string type, Transform currentParent)
    {
        if (type == "ActivatePhysics")
        {
            foreach (Transform transform in currentParent)
            {
                Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    objectForWork.Add(transform.gameObject);
                }
            }
        }
    }

    private void ActivateAnimator(string type, GameObject container)
    {
        objectForWork = new List<GameObject>();

        GetChildsWithComponent(type, container.transform);
        foreach (GameObject go in objectForWork)
        {
            Animator anim = go.GetComponent<Animator>();
            if (anim != null)
            {
                anim.enabled = true;
            }
        }
    }

    private void Enable(GameObject container)
    {
        container.SetActive(true);
    }

    private void Disable(GameObject container)
    {
        container.SetActive(false);
    }

    /// <summary>
    /// Depth-first over all descendants, excluding the container itself; ActivatePhysics and
    /// Explosion add objects with a Rigidbody, ActivateAnimator adds those with an Animator, and
    /// other types add nothing. Results append to objectForWork, so callers reset it first.
    /// </summary>
    public void GetChildsWithComponent(string type, Transform currentParent)
    {

        if (type == "ActivatePhysics" || type == "Explosion")
        {
            foreach (Transform transform in currentParent)
            {
                Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    objectForWork.Add(transform.gameObject);
                }

                if (transform.childCount > 0)
                {
                    GetChildsWithComponent(type, transform);
                }
            }
        }

        if (type == "ActivateAnimator")
        {
            foreach (Transform transform in currentParent)
            {
                Animator anim = transform.GetComponent<Animator>();
                if (anim != null)
                {
                    objectForWork.Add(transform.gameObject);
                }

                if (transform.childCount > 0)
                {
                    GetChildsWithComponent(type, transform);
                }
            }
        }
    }
}
