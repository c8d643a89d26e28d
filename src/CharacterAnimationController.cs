/*
 * Walks a character across the current scene in local space, routing it through path nodes with an
 * A* search, easing up to speed and turning its sprite toward travel, then letting it idle and
 * wander between free idle spots after a random pause. Init must run first, because movement and
 * arrival rely on the owner and sprite animation it sets. A move fills a waypoint list that Update
 * drains each frame through Step, and arrival fires a one-shot callback. Node occupancy is shared
 * through CharacterPathNode.occupied: each character holds at most one node and releases it before
 * every new move. The work methods tie the character to BrewingManager's current batch, deciding
 * whether it works, moves on to another station or goes back to idling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class CharacterAnimationController : MonoBehaviour {
	/// <summary>
	/// Bounds in seconds for the random pause, drawn on arrival, before a wandering character picks
	/// a new idle spot.
	/// </summary>
	private const float kMinWanderDelay = 3f;
	private const float kMaxWanderDelay = 8f;

	public bool allowMovementWhenPaused;
	public bool inPlace;
	public bool rotateTowardMovementDirection;
	public bool wanderEnabled;
	public Transform targetPos;

	private CharacterBase _owner;
	private float _speed;
	private float _acceleration;
	private float _currentSpeed;
	private List<Vector3> _waypoints = new List<Vector3>();
	private bool _moving;
	private Action _onArrive;
	private CharacterPathNode _occupiedNode;
	private float _wanderDelay;

	public CharacterSpriteAnimation SpriteAnimation { get; private set; }

	#region Setup
	/// <summary>
	/// Acceleration starts equal to speed, so a character reaches full speed one second after
	/// starting from rest unless SetMovementCapabilities changes it; an existing
	/// CharacterSpriteAnimation is reused, otherwise one is added.
	/// </summary>
	public void Init(CharacterBase owner, float speed) {
		_owner = owner;
		_speed = speed;
		_acceleration = speed;

		SpriteAnimation = GetComponent<CharacterSpriteAnimation>();
		if (SpriteAnimation == null)
			SpriteAnimation = gameObject.AddComponent<CharacterSpriteAnimation>();
		SpriteAnimation.PopulateCharacter(owner);
	}

	public void SetMovementCapabilities(float speed, float acceleration) {
		_speed = speed;
		_acceleration = acceleration;
	}

	/// <summary>
	/// Copies only x and y, so the character keeps its own z.
	/// </summary>
	public void AlignTo(Transform t) {
		transform.SetLocalPositionX(t.localPosition.x);
		transform.SetLocalPositionY(t.localPosition.y);
	}
	#endregion

	#region Movement
	/// <summary>
	/// The destination keeps the character's current z; when the target carries a
	/// CharacterPathNode, that node becomes the end of the path and is the node that can be
	/// occupied.
	/// </summary>
	public void MoveTo(Transform target, bool wander, Action onArrive, bool occupyNode = false, bool ignorePathNodes = false) {
		targetPos = target;
		Vector3 destination = new Vector3(target.localPosition.x, target.localPosition.y, transform.localPosition.z);
		StartMove(destination, target.GetComponent<CharacterPathNode>(), wander, onArrive, occupyNode, ignorePathNodes);
	}

	/// <summary>
	/// A raw position has no node, so the path ends at the nearest node and occupyNode has no
	/// effect.
	/// </summary>
	public void MoveTo(Vector3 target, bool wander, Action onArrive, bool occupyNode = false, bool ignorePathNodes = false) {
		targetPos = null;
		StartMove(target, null, wander, onArrive, occupyNode, ignorePathNodes);
	}

	/// <summary>
	/// Picks at random among the scene's five idle spots that are assigned, are not the node this
	/// character already holds, and are not occupied; it does nothing when there is no scene or no
	/// free spot.
	/// </summary>
	public void MoveToIdleLocation() {
		SceneBase scene = FizMain.Instance.CurrentScene;
		if (scene == null)
			return;

		List<Transform> free = new Transform[] { scene.idle01, scene.idle02, scene.idle03, scene.idle04, scene.idle05 }
			.Where(x => x != null && x.GetComponent<CharacterPathNode>() != _occupiedNode && !x.GetComponent<CharacterPathNode>().occupied)
			.ToList();

		if (free.Count == 0)
			return;

		// Wandering stays on and the chosen spot is occupied, so other characters skip it until
		// this one moves again.
		MoveTo(free[Utils.RandomRange(0, free.Count - 1)], true, null, true, false);
	}

	public void ClearOccupiedNode() {
		if (_occupiedNode != null) {
			_occupiedNode.occupied = false;
			_occupiedNode = null;
		}
	}

	/// <summary>
	/// A move without wander switches wandering off; a wandering move leaves wanderEnabled as it
	/// was.
	/// </summary>
	private void StartMove(Vector3 destination, CharacterPathNode targetNode, bool wander, Action onArrive, bool occupyNode, bool ignorePathNodes) {
		if (!wander)
			wanderEnabled = false;

		inPlace = false;
		// Releases the node held from the previous move before a new one can be claimed.
		ClearOccupiedNode();
		_onArrive = onArrive;
		_waypoints.Clear();

		SceneBase scene = FizMain.Instance.CurrentScene;
		if (!ignorePathNodes && scene != null) {
			bool mouse = _owner is CharacterMouse;
			CharacterPathNode start = scene.GetNearestNode(transform.localPosition, false, mouse);
			CharacterPathNode end = targetNode != null ? targetNode : scene.GetNearestNode(destination, false, mouse);
			// If either end has no node, or FindPath finds no route, the waypoints hold only the
			// destination and the character walks straight there.
			if (start != null && end != null) {
				foreach (CharacterPathNode node in FindPath(start, end))
					_waypoints.Add(new Vector3(node.transform.localPosition.x, node.transform.localPosition.y, destination.z));
			}
		}
		// The exact destination always comes last, so the walk ends on the requested point even
		// when it lies away from the nearest node.
		_waypoints.Add(destination);

		if (occupyNode && targetNode != null) {
			_occupiedNode = targetNode;
			_occupiedNode.occupied = true;
		}

		// Speed is not reset here, so a move started while the character is already walking keeps
		// its current speed.
		_moving = true;
		SpriteAnimation.ChangeState(EAnimationState.Walking);
	}

	/// <summary>
	/// A* over connectedNodes, using straight-line distance as both step cost and estimate; it
	/// returns the nodes from start to end inclusive, or an empty list when end cannot be reached.
	/// The search state is stored on the nodes themselves.
	/// </summary>
	private List<CharacterPathNode> FindPath(CharacterPathNode start, CharacterPathNode end) {
		var open = new List<CharacterPathNode> { start };
		var closed = new HashSet<CharacterPathNode>();
		start.gCost = 0;
		start.hCost = Vector3.Distance(start.transform.localPosition, end.transform.localPosition);
		// Clearing start's parent stops the walk back from end; an old parent link left from an
		// earlier search would otherwise lengthen the path.
		start.parent = null;

		while (open.Count > 0) {
			// Takes the open node with the smallest FCost, with ties going to the smaller hCost.
			CharacterPathNode node = open.OrderBy(x => x.FCost).ThenBy(x => x.hCost).First();
			if (node == end) {
				var path = new List<CharacterPathNode>();
				// Follows parent links back from end and inserts each node at the front, giving
				// start-to-end order; when start is end, the path is that single node.
				for (CharacterPathNode n = end; n != null; n = n.parent)
					path.Insert(0, n);
				return path;
			}

			open.Remove(node);
			closed.Add(node);

			// A null connectedNodes array counts as having no neighbours; null entries and closed
			// nodes are skipped.
			foreach (CharacterPathNode next in node.connectedNodes ?? new CharacterPathNode[0]) {
				if (next == null || closed.Contains(next))
					continue;

				float g = node.gCost + Vector3.Distance(node.transform.localPosition, next.transform.localPosition);
				// A node not yet in open always takes fresh costs, whatever an earlier search left
				// on it; later it changes only for a cheaper route. Example: reached first at g 5
				// through A and then at g 3 through B, its parent becomes B.
				if (!open.Contains(next) || g < next.gCost) {
					next.gCost = g;
					next.hCost = Vector3.Distance(next.transform.localPosition, end.transform.localPosition);
					next.parent = node;
					if (!open.Contains(next))
						open.Add(next);
				}
			}
		}

		return new List<CharacterPathNode>();
	}

	/// <summary>
	/// Freezes movement and the wander countdown while the game clock is off, unless
	/// allowMovementWhenPaused is set.
	/// </summary>
	void Update() {
		if (!FizMain.Instance.GameClockEnabled && !allowMovementWhenPaused)
			return;

		if (_moving) {
			Step();
		}
		else if (wanderEnabled) {
			// The countdown runs only while the character is idle; if MoveToIdleLocation finds no
			// free spot, the delay stays at or below zero and the search is retried every frame.
			_wanderDelay -= Time.deltaTime;
			if (_wanderDelay <= 0)
				MoveToIdleLocation();
		}
	}

	private void Step() {
		// Speed grows by acceleration per second up to _speed; for example, speed 100,
		// acceleration 100 and 0.1 s frames give 10, 20, 30 units per second.
		_currentSpeed = Mathf.Min(_speed, _currentSpeed + _acceleration * Time.deltaTime);
		float step = _currentSpeed * Time.deltaTime;

		// Uses up as many waypoints as this frame's distance reaches and carries the leftover to
		// the next one. Example: with step 5 and the next waypoint 3 away, the character lands on
		// it and then moves 2 toward the following one.
		while (_waypoints.Count > 0) {
			Vector3 pos = transform.localPosition;
			Vector3 delta = _waypoints[0] - pos;
			float distance = delta.magnitude;
			if (distance > step) {
				Face(delta);
				transform.localPosition = pos + delta * (step / distance);
				return;
			}

			transform.localPosition = _waypoints[0];
			step -= distance;
			_waypoints.RemoveAt(0);
		}

		// Reached only once every waypoint is used up; a list that is empty on entry arrives at
		// once.
		Arrive();
	}

	/// <summary>
	/// Either rotates the sprite container about z to the travel angle, with 0 facing +x, or
	/// mirrors it with a 180 degree turn about y when heading toward -x; when the remaining
	/// horizontal distance is 1 unit or less, the last facing is kept.
	/// </summary>
	private void Face(Vector3 direction) {
		if (rotateTowardMovementDirection) {
			float angle = (float)(Math.Atan2(direction.y, direction.x) * 180.0 / Math.PI);
			_owner.spriteContainer.localEulerAngles = new Vector3(0, 0, angle);
		}
		else if (Mathf.Abs(direction.x) > 1f) {
			_owner.spriteContainer.localEulerAngles = new Vector3(0, direction.x < 0 ? 180 : 0, 0);
		}
	}

	/// <summary>
	/// Resets speed so the next move eases in from rest, and draws a new wander delay between 3 and
	/// 8 seconds.
	/// </summary>
	private void Arrive() {
		_moving = false;
		_currentSpeed = 0;
		_wanderDelay = Utils.RandomRange(kMinWanderDelay, kMaxWanderDelay);
		SpriteAnimation.ChangeState(EAnimationState.Idle);

		// The callback is cleared before it runs, so a callback that starts another move keeps the
		// new _onArrive.
		Action onArrive = _onArrive;
		_onArrive = null;
		if (onArrive != null)
			onArrive();
	}
	#endregion

	#region Work
	/// <summary>
	/// The working animation, and the BrewingManager flag saying the worker is in place, are set
	/// only when this employee is the worker for the current batch's state.
	/// </summary>
	public void DoWork() {
		inPlace = true;
		wanderEnabled = false;

		BrewingManager bm = BrewingManager.Instance;
		if (bm.currentBatch != null && GetCurrentWorkerId(bm.currentBatch) == _owner.metaEmployee.id) {
			SpriteAnimation.ChangeState(EAnimationState.Working);
			bm.currentWorkerInPlace = true;
		}
	}

	public void FinishWork() {
		BrewingManager bm = BrewingManager.Instance;
		EWorkStation station = _owner.metaEmployee.station;
		EWorkStation next = bm.GetNextStation(_owner.metaEmployee.id, station);

		inPlace = false;
		bm.currentWorkerInPlace = false;

		// the masher goes on to the boiler within the same stage
		if (station != EWorkStation.Mashing)
			bm.BeginNextState();

		// Only these five stations send the character on; any other result marks the employee
		// Idle, sets the employee manager's Dirty flag and starts wandering.
		if (next == EWorkStation.Cleaning || next == EWorkStation.Mashing || next == EWorkStation.Boiling || next == EWorkStation.Fermenting || next == EWorkStation.Packaging) {
			_owner.GoToWork(next, false);
		}
		else {
			_owner.metaEmployee.station = EWorkStation.Idle;
			MetaEmployeeManager.Instance.Dirty = true;
			wanderEnabled = true;
			MoveToIdleLocation();
		}

		// nobody works on a finished batch
		if (bm.currentBatch != null && bm.currentBatch.state == EBatchState.PromptForAction)
			bm.currentWorkerInPlace = true;
	}

	/// <summary>
	/// Maps the batch state to the worker slot that acts in it, with WaitingToBegin going to the
	/// cleaner; any other state gives -1.
	/// </summary>
	private static int GetCurrentWorkerId(MetaBeerBatch b) {
		switch (b.state) {
		case EBatchState.WaitingToBegin:
		case EBatchState.Cleaning:			return b.GetCleaner().metaEmployeeId;
		case EBatchState.MashingBoiling:	return b.GetMasherBoiler().metaEmployeeId;
		case EBatchState.Fermenting:		return b.GetFermenter().metaEmployeeId;
		case EBatchState.Packaging:			return b.GetPackager().metaEmployeeId;
		}
		return -1;
	}
	#endregion
}
