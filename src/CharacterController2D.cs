/*
 * Moves its object by Velocity under gravity every frame and stops it at solid (non-trigger)
 * colliders, reporting in State whether it stands on the ground or pushes against a wall. Player,
 * the enemy AIs and the hazards steer it through SetForce, SetHorizontalForce and
 * SetVerticalForce. With HandleCollisions off it passes through solids. Entering the trigger of a
 * JumpPlatform hands the controller to that platform.
 */
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    // The box's sides are kept this far off the ground it stands on, so ground is not taken for a
    // wall.
    private const float SkinWidth = 0.02f;

    public float Gravity = -50f;
    public float JumpMagnitude = 16f;
    public bool HandleCollisions = true;

    public ControllerState2D State { get; private set; } = new ControllerState2D();
    public Vector2 Velocity { get { return _velocity; } }
    public bool CanJump { get { return State.IsGrounded; } }

    private Vector2 _velocity;
    private BoxCollider2D _boxCollider;

    public void Awake()
    {
        _boxCollider = GetComponent<BoxCollider2D>();
    }

    public void SetForce(Vector2 force)
    {
        _velocity = force;
    }

    public void SetHorizontalForce(float x)
    {
        _velocity.x = x;
    }

    public void SetVerticalForce(float y)
    {
        _velocity.y = y;
    }

    public void Jump()
    {
        SetVerticalForce(JumpMagnitude);
    }

    /// <summary>
    /// Runs after every Update, so the velocity that the scripts set this frame is used at once.
    /// </summary>
    public void LateUpdate()
    {
        _velocity.y += Gravity * Time.deltaTime;
        Move(_velocity * Time.deltaTime);
    }

    private void Move(Vector2 deltaMovement)
    {
        State.IsGrounded = false;
        State.IsCollidingLeft = false;
        State.IsCollidingRight = false;

        if (!HandleCollisions)
        {
            transform.position += (Vector3)deltaMovement;
            return;
        }

        // Horizontal first, then vertical from the new place; a blocked axis loses its speed.
        float x = Sweep(deltaMovement.x, true);
        if (x != deltaMovement.x)
        {
            State.IsCollidingRight = deltaMovement.x > 0;
            State.IsCollidingLeft = deltaMovement.x < 0;
            _velocity.x = 0;
        }
        transform.position += new Vector3(x, 0, 0);

        float y = Sweep(deltaMovement.y, false);
        if (y != deltaMovement.y)
        {
            State.IsGrounded = deltaMovement.y < 0;
            _velocity.y = 0;
        }
        transform.position += new Vector3(0, y, 0);
    }

    /// <summary>
    /// How far the box can go along one axis before it meets a solid collider of another object.
    /// </summary>
    private float Sweep(float distance, bool horizontal)
    {
        if (distance == 0 || _boxCollider == null)
            return distance;

        Bounds box = _boxCollider.bounds;
        float edge = horizontal ? (distance > 0 ? box.max.x : box.min.x) : (distance > 0 ? box.max.y : box.min.y);
        Vector2 center = horizontal ? new Vector2(edge + distance / 2, box.center.y) : new Vector2(box.center.x, edge + distance / 2);
        Vector2 size = horizontal
            ? new Vector2(Mathf.Abs(distance), box.size.y - 2 * SkinWidth)
            : new Vector2(box.size.x - 2 * SkinWidth, Mathf.Abs(distance));

        foreach (var other in Physics2D.OverlapBoxAll(center, size, 0))
        {
            if (other.isTrigger || other.transform.root == transform.root)
                continue;

            Bounds solid = other.bounds;
            float gap = horizontal ? (distance > 0 ? solid.min.x : solid.max.x) : (distance > 0 ? solid.min.y : solid.max.y);
            gap -= edge;
            distance = distance > 0 ? Mathf.Max(0, Mathf.Min(distance, gap)) : Mathf.Min(0, Mathf.Max(distance, gap));
        }

        return distance;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        var platform = other.GetComponent<JumpPlatform>();
        if (platform != null)
            platform.ControllerEnter2D(this);
    }
}

public class ControllerState2D
{
    public bool IsGrounded;
    public bool IsCollidingLeft;
    public bool IsCollidingRight;
}
