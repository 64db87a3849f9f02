/*
 * Applies mesh damage to DamageTarget objects one at a time from a short queue, and runs
 * registered per-frame callbacks. The scene's instance is set in Awake and cleared in OnDestroy,
 * and the static methods reach it through that reference. Initialise chooses whether queued damage
 * is processed and prepares every DamageTarget; AddDamage enqueues work and Update drains it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageTargetManager: MonoBehaviour
{
	public delegate void OnUpdate();
	
	public bool hasTargets = false;
	
	protected static DamageTargetManager instance;
	private static bool useQueue = false;
	private DamageQueue currentDamage = null;
	private DamageTargetManager.OnUpdate onUpdate;
	
	public Queue<DamageQueue> damageQueue = new Queue<DamageQueue>();
	
	private void Awake()
	{
		instance = this;
	}
	
	public static bool UseQueue
	{
		get{return useQueue;}
		set{useQueue = value;}
	}
	
	public static DamageTargetManager Instance
	{
		get{return instance;}
		set{instance = value;}
	}
	
	public static void AddUpdate(DamageTargetManager.OnUpdate del)
	{
		if(Instance != null)
		{
			// Removing the delegate first stops it from being registered twice when AddUpdate is
			// called again with it.
			Instance.onUpdate -= del;
			Instance.onUpdate += del;
		}
	}
	
	public static void RemoveUpdate(DamageTargetManager.OnUpdate del)
	{
		if(Instance != null)
			Instance.onUpdate -= del;
	}
	
	private void OnDestroy()
	{
		instance = null;
	}
	
	public void Update()
	{
		if(UseQueue && hasTargets)
		{
			// Starts the next queued damage by copying its data onto the target and launching its
			// deformation. The next item is taken only once the target reports damageRunning as
			// false, which leaves a frame between items.
			if(currentDamage == null)
			{
				currentDamage = damageQueue.Dequeue();
				currentDamage.target.position = currentDamage.position;
				currentDamage.target.direction = currentDamage.direction;
				currentDamage.target.normal = currentDamage.normal;
				currentDamage.target.power = currentDamage.power;
				currentDamage.target.velocity = currentDamage.velocity;
				currentDamage.target.reverse = currentDamage.reverse;
				currentDamage.target.bypassAnimation = currentDamage.bypassAnimation;
				currentDamage.target.CoroutineDeformMesh();
			}
			else if(!currentDamage.target.damageRunning)
			{
				currentDamage = null;
				// hasTargets stays true while the last item runs and clears only when it ends with
				// the queue empty, so a dequeue happens only while items remain.
				if(damageQueue.Count == 0)
					hasTargets = false;
			}
		}
		
		if(onUpdate != null)
			onUpdate();
	}
	
	public static void Initialise(bool queue)
	{
		useQueue = queue;
		
		DamageTarget[] damageTargets = (DamageTarget[])FindObjectsOfType(typeof(DamageTarget));
		foreach(var damageTarget in damageTargets)
		{
			damageTarget.Prepare();
		}
	}
	
	public static void Deinitialise()
	{
		useQueue = false;
		instance.onUpdate = null;
		instance.damageQueue.Clear();
		instance.hasTargets = false;
	}
	
	public static void AddDamage(DamageTarget target, Vector3[] position, Vector3 direction, float power, Vector3 normal, Vector3 velocity, bool reverse, bool bypassAnimation)
	{
		// At most three pending items are kept, and further damage is dropped while the queue is
		// full. Items are enqueued even when UseQueue is off, but Update then leaves them
		// unprocessed.
		if(Instance.damageQueue.Count < 3)
		{
			Instance.hasTargets = true;
			Instance.damageQueue.Enqueue(new DamageQueue(target, position, direction, power, normal, velocity, reverse, bypassAnimation));
		}
	}
}
