/*
 * Switches groups of physics objects inside a region between active and kinematic states. Init,
 * given a parent transform, records each rigidbody whose position lies inside this object's
 * bounds. It snapshots the reset state of the ObjectPlacement above each qualifying collider and
 * stores collider-to-placement pairs in placementSetup. Initialise then loads those pairs into
 * placementDict and into the static placementInstance table shared by all quadrants. At runtime,
 * trigger events from layers 24 to 26 move placements between quadrants through that table. Any
 * other collider entering wakes every placement, and leaving freezes sleeping ones and polls awake
 * ones through Delayed.Add.
 */
using GameEntities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

/// <summary>
/// A rigidbody plus every collider beneath it, inactive ones included; colliderLength holds the
/// last index (Length - 1), so the loops run with &lt;= and a placement with no colliders gives -1,
/// which makes the loops skip it.
/// </summary>
[Serializable]
public class Placement
{
    public Rigidbody rigidbody;
    public Collider[] colliders;
    public int colliderLength;
    public bool hasRigidbody;
}

/// <summary>
/// Pairs a collider with the Placement it belongs to; several pairs can share one Placement, and
/// Initialise turns these pairs into dictionary entries.
/// </summary>
[Serializable]
public class PlacementDictSetup
{
    public Collider collider;
    public Placement placement;

    public PlacementDictSetup(Collider collider, Placement placement)
    {
        this.collider = collider;
        this.placement = placement;
    }
}

public class Quadrant : MonoBehaviour
{
    /// <summary>
    /// Maps each tracked Collider to its Placement; entries are added on trigger enter from layers
    /// 24 to 26 and removed on exit, so the contents change at runtime.
    /// </summary>
    public ListDictionary placementDict = new ListDictionary();
    public PlacementDictSetup[] placementSetup;
    public int id;
    /// <summary>
    /// Loop counters kept as fields and reused by every collider loop in this class.
    /// </summary>
    private int iteratorCollider;
    private int iteratorColliderLength;
    /// <summary>
    /// True from a non-placement trigger enter until its exit; TurnOffRigidBody checks it and
    /// leaves placements active while it is set.
    /// </summary>
    private bool entered;
    private Placement currentPlacement;
    /// <summary>
    /// Static and shared by all Quadrant instances: the first registration of a collider wins, and
    /// destroying any one Quadrant clears it for all of them.
    /// </summary>
    public static Hashtable placementInstance = new Hashtable();

    private void OnDestroy()
    {
        Quadrant.RemoveLinks();
    }

    public static void RemoveLinks()
    {
        placementInstance.Clear();
    }

    public static void AddLink(Collider collider, Placement placement)
    {
        if (placementInstance.ContainsKey(collider) == false)
            placementInstance.Add(collider, placement);
    }

    /// <summary>
    /// Lets a quadrant find the Placement for a collider registered by any quadrant; placement is
    /// null when false is returned.
    /// </summary>
    public static bool GetLink(Collider collider, out Placement placement)
    {
        if (placementInstance.ContainsKey(collider))
        {
            placement = (Placement)placementInstance[collider];
            return true;
        }
        placement = null;
        return false;
    }

    /// <summary>
    /// Walks up from t, checking t itself first; the loop stops once t has no parent, so the
    /// topmost transform is never checked and a t with no parent returns false at once.
    /// </summary>
    public bool FindObjectPlacement(Transform t, out ObjectPlacement ob)
    {
        ob = null;
        while (ob == null && t.parent != null)
        {
            ob = t.GetComponent<ObjectPlacement>();
            t = t.parent;
        }
        return ob != null;
    }

    public void Init(Transform parent)
    {
        List<PlacementDictSetup> _placementSetup = new List<PlacementDictSetup>();

        Rigidbody[] rigidBodies = parent.GetComponentsInChildren<Rigidbody>();
        placementDict.Clear();

        // A temporary BoxCollider supplies the bounds that rigidbody positions are tested against;
        // it is destroyed again at the end of Init.
        gameObject.AddComponent<BoxCollider>();
        foreach (Rigidbody r in rigidBodies)
        {
            // Only the rigidbody's own position is tested, so an object counts as inside by its
            // origin alone.
            if (GetComponent<BoxCollider>().bounds.Contains(r.transform.position))
            {
                Placement placement = new Placement();
                placement.rigidbody = r;
                placement.colliders = r.GetComponentsInChildren<Collider>(true);
                // Last valid index, e.g. 3 colliders give 2; the runtime loops use <=.
                placement.colliderLength = placement.colliders.Length - 1; 
                r.isKinematic = false;
                foreach (Collider collider in placement.colliders)
                {
                    ObjectPlacement op;
                    // MeshColliders and colliders with no ObjectPlacement ancestor get no pair,
                    // but they remain in placement.colliders and are still toggled at runtime.
                    if (collider.GetType() != typeof(MeshCollider) && FindObjectPlacement(collider.transform, out op))
                    {
                        op.allowReset = true;
                        // Snapshots every child collider, rigidbody, transform and Breakable, plus
                        // world positions and rotations in the same order as originalTransform;
                        // transformCount matches that array's length.
                        op.originalColliders = op.GetComponentsInChildren<Collider>();
                        op.originalRigidbody = op.GetComponentsInChildren<Rigidbody>();
                        op.originalTransform = op.GetComponentsInChildren<Transform>();
                        op.originalBreakable = op.GetComponentsInChildren<Breakable>();
                        int i = 0;
                        op.originalPosition = new Vector3[op.originalTransform.Length];
                        op.originalRotation = new Quaternion[op.originalTransform.Length];
                        foreach (Transform tra in op.originalTransform)
                        {
                            op.originalPosition[i] = tra.position;
                            op.originalRotation[i] = tra.rotation;
                            i++;
                        }
                        op.transformCount = op.originalTransform.Length;

                        // One pair is added per qualifying collider, so a rigidbody with two such
                        // colliders yields two pairs sharing the same Placement.
                        _placementSetup.Add(new PlacementDictSetup(collider, placement));
                        collider.enabled = true;
                    }
                }
            }
        }
        // The object is deactivated here, so its trigger callbacks run only after it is activated
        // again.
        gameObject.SetActive(false);
        DestroyImmediate(GetComponent<BoxCollider>());
        placementSetup = _placementSetup.ToArray();
        // With the temporary box already destroyed, this.collider refers to another collider on
        // the object, which becomes the trigger on the TransparentFX layer.
        this.collider.isTrigger = true;
        gameObject.layer = LayerMask.NameToLayer("TransparentFX");
    }

    public void Initialise(EventInfoType eventType)
    {
        // Colliders already present are skipped, so calling this again adds no duplicates;
        // hasRigidbody is cached so the trigger handlers can test a bool instead of comparing to
        // null.
        foreach (var setup in placementSetup)
        {
            if (placementDict.Contains(setup.collider) == false)
            {
                setup.placement.hasRigidbody = setup.placement.rigidbody != null;
                placementDict.Add(setup.collider, setup.placement);
                AddLink(setup.collider, setup.placement);
            }
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        // Layers 24 to 26 mark placement colliders: they are only moved into this quadrant through
        // the static link table and never wake the placements.
        if ((collider.gameObject.layer >= 24) && (collider.gameObject.layer <= 26))
        {
            if (!placementDict.Contains(collider) && Quadrant.GetLink(collider, out currentPlacement))
                placementDict.Add(collider, currentPlacement);
        }
        else
        {
            // Any other collider wakes every placement: rigidbodies become non-kinematic and all
            // non-null colliders are enabled.
            entered = true;
            foreach (DictionaryEntry entry in placementDict)
            {
                currentPlacement = (Placement)entry.Value;
                if (currentPlacement.hasRigidbody)
                {
                    currentPlacement.rigidbody.isKinematic = false;
                }
                iteratorColliderLength = currentPlacement.colliderLength;
                iteratorCollider = 0;
                while (iteratorCollider <= iteratorColliderLength)
                {
                    if (currentPlacement.colliders[iteratorCollider] != null)
                    {
                        currentPlacement.colliders[iteratorCollider].enabled = true;
                    }
                    ++iteratorCollider;
                }
            }
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        if ((collider.gameObject.layer >= 24) && (collider.gameObject.layer <= 26))
        {
            // A placement collider leaving is dropped from this quadrant's dictionary, while its
            // static link stays in place.
            if (placementDict.Contains(collider))
                placementDict.Remove(collider);
        }
        else
        {
            // Placements without a rigidbody are left unchanged on exit.
            entered = false;
            foreach (DictionaryEntry entry in placementDict)
            {
                currentPlacement = (Placement)entry.Value;
                if (currentPlacement.hasRigidbody)
                {
                    // Sleeping bodies become kinematic and have their colliders disabled at once;
                    // awake ones are handed to TurnOffRigidBody through Delayed.Add with the
                    // collider key, 3f and the tag Quadrant.
                    if (currentPlacement.rigidbody.IsSleeping())
                    {
                        currentPlacement.rigidbody.isKinematic = true;
                        iteratorColliderLength = currentPlacement.colliderLength;
                        iteratorCollider = 0;
                        while (iteratorCollider <= iteratorColliderLength)
                        {
                            if (currentPlacement.colliders[iteratorCollider] != null)
                            {
                                currentPlacement.colliders[iteratorCollider].enabled = false;
                            }
                            ++iteratorCollider;
                        }
                    }
                    else
                        Delayed.Add(TurnOffRigidBody, (Collider)entry.Key, 3f, "Quadrant");
                }
            }
        }
    }

    /// <summary>
    /// Re-checks one placement and stops if something has entered again or the collider has left
    /// this quadrant. Once the body sleeps, it freezes the body and disables its colliders;
    /// otherwise it schedules itself again the same way, repeating until one of those conditions
    /// holds.
    /// </summary>
    public void TurnOffRigidBody(Collider collider)
    {
        if (entered == true)
            return;
        if (placementDict.Contains(collider) == false)
            return;
        Placement placement = (Placement)placementDict[collider];
        if (placement.rigidbody != null)
        {
            if (placement.rigidbody.IsSleeping())
            {
                placement.rigidbody.isKinematic = true;
                iteratorColliderLength = placement.colliderLength;
                iteratorCollider = 0;
                while (iteratorCollider <= iteratorColliderLength)
                {
                    if (placement.colliders[iteratorCollider] != null)
                    {
                        placement.colliders[iteratorCollider].enabled = false;
                    }
                    ++iteratorCollider;
                }
            }
            else
                Delayed.Add(TurnOffRigidBody, collider, 3f, "Quadrant");
        }
    }
}
