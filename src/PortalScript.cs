/*
 * Moves a physics object from one end of a two-ended gate to the other, pushing it out along a
 * chosen side. Start places each exit pivot PivotOffset units from its end along PointA or PointB
 * and pins both end sprites to a fixed depth. Teleport spawns effects at entry and exit, sends the
 * object to the pivot it is farther from and replaces its velocity with a push along that end's
 * side. The _isActive flag is shared with the Recovery coroutine, so the gate ignores calls until
 * RecoveryTime has passed.
 */
using UnityEngine;
using System.Collections;

public class PortalScript : MonoBehaviour
{
    public enum GateSide
    {
        Up = 0,
        Down,
        Left,
        Right
    }

    public GameObject TeleportEffect;
    public GateSide PointA;
    public GateSide PointB;
    public bool StopAfterTeleport;

    private Transform _pivot1;
    private Transform _pivot2;
    public float RecoveryTime = 1.0f;
    public float PivotOffset = 50.0f;
    public float ExitAcceleration = 2f;

    /// <summary>
    /// Cleared by Teleport and set back by Recovery, so a second Teleport within RecoveryTime
    /// seconds returns without doing anything.
    /// </summary>
    private bool _isActive = true;
    private float _spriteDepth = 120f;

    void Start()
    {       
        _pivot1 = transform.Find("pointA/portalPivotA");
        _pivot2 = transform.Find("pointB/portalPivotB");
        SetPivotPosition(_pivot1, PointA, PivotOffset);
        SetPivotPosition(_pivot2, PointB, PivotOffset);

        Transform spriteA = transform.Find("pointA/Sprite");
        Transform spriteB = transform.Find("pointB/Sprite");

        // Only z changes: both sprites sit at world depth _spriteDepth (120) and keep their x and
        // y.
        spriteA.position = new Vector3(spriteA.position.x, spriteA.position.y, _spriteDepth);
        spriteB.position = new Vector3(spriteB.position.x, spriteB.position.y, _spriteDepth);
    }

    void Update()
    {
    }

    private void Teleport(GameObject obj)
    {
        if (!_isActive)
        {
            return;
        }

        Effect(TeleportEffect, obj.transform.position);

        StartCoroutine(Recovery(RecoveryTime));
        _isActive = false;

        // The incoming speed is read before the move, and the exit speed is this value times
        // ExitAcceleration; with the default 2, an object arriving at 3 units/s leaves at 6.
        float velocity = Lib.Vector3Length(obj.rigidbody.velocity);

        // The object leaves through the pivot it is farther from: nearer A means it appears at B
        // moving along PointB, and a tie sends it to A.
        if (Vector3.Distance(obj.transform.position, _pivot1.position) < Vector3.Distance(obj.transform.position, _pivot2.position))
        {
            obj.transform.position = _pivot2.position;
            Effect(TeleportEffect, _pivot2.position);
            ExitInertion(obj.rigidbody, velocity * ExitAcceleration, PointB);
        }
        else
        {
            obj.transform.position = _pivot1.position;
            Effect(TeleportEffect, _pivot1.position);
            ExitInertion(obj.rigidbody, velocity * ExitAcceleration, PointA);
        }

        // This runs after ExitInertion, so it cancels the exit push and leaves the object at rest
        // on the pivot.
        if (StopAfterTeleport)
        {
            obj.rigidbody.velocity = Vector3.zero;
            obj.rigidbody.angularVelocity = Vector3.zero;
        }
    }

    private void Effect(GameObject effect, Vector3 position)
    {
        // Nothing is spawned when no effect prefab is assigned.
        if (effect != null)
        {
            Instantiate(TeleportEffect, position, Quaternion.identity);
        }
    }

    private IEnumerator Recovery(float time)
    {
        yield return new WaitForSeconds(time);
        _isActive = true;
    }

    /// <summary>
    /// Sets a fresh velocity of the given power along the exit side, replacing any previous motion.
    /// </summary>
    private void ExitInertion(Rigidbody body, float power, GateSide side)
    {
        switch(side)
        {
            case GateSide.Up:
                body.velocity = Vector3.up * power;
                break;
            case GateSide.Down:
                 body.velocity = Vector3.down * power;
                break;
            case GateSide.Left:
                 body.velocity = Vector3.left * power;
                break;
            case GateSide.Right:
                 body.velocity = Vector3.right * power;
                break;
        }
    }

    /// <summary>
    /// Sets the offset in the parent's local space; for example Left with offset 50 gives (-50, 0,
    /// 0).
    /// </summary>
    private void SetPivotPosition(Transform pivot, GateSide side, float offset)
    {
        switch(side)
        {
            case GateSide.Up:
                pivot.localPosition = Vector3.up * offset;
                break;
            case GateSide.Down:
                pivot.localPosition = Vector3.down * offset;
                break;
            case GateSide.Left:
                pivot.localPosition = Vector3.left * offset;
                break;
            case GateSide.Right:
                pivot.localPosition = Vector3.right * offset;
                break;
        }
    }
}
