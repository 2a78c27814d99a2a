// Components that the engine runs on whatever object carries them.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks single components on bare objects, away from the game. Each test resets the engine and
/// builds objects with At and On. It then sets inputs such as Input.acceleration or
/// Input.gyro.attitude, or fields such as targetTransform and plane. Time moves on with
/// Engine.Frame or Game.Wait, and the tests compare the resulting transforms, or the depth a camera
/// projects, with worked values.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// Builds a named object at the given world position and returns its transform, so it can serve
    /// as a target or a clip plane with no component of its own.
    /// </summary>
    static Transform At(Vector3 position)
    {
        var o = new GameObject("object");
        o.transform.position = position;
        return o.transform;
    }

    /// <summary>
    /// Adds T to a fresh object; with the default position the object sits at the world origin.
    /// </summary>
    static T On<T>(Vector3 position = default) where T : Component, new() => At(position).gameObject.AddComponent<T>();

    [Fact]
    public void FollowTransformTakesItsTargetsPlaceAndFacingWhenAsked()
    {
        Engine.Reset();
        Transform target = At(new Vector3(1, 2, 3));
        target.rotation = Quaternion.Euler(10, 70, 0);
        // Two followers share one target, and only facing has faceForward set, so placed must take
        // the position but keep its forward at Vector3.forward.
        FollowTransform facing = On<FollowTransform>(), placed = On<FollowTransform>();
        facing.targetTransform = placed.targetTransform = target;
        facing.faceForward = true;
        Engine.Frame();
        Assert.Equal(target.position, facing.transform.position);
        Assert.Equal(target.position, placed.transform.position);
        // Directions are compared by distance, to four decimals, because the rotation comes out of
        // float arithmetic.
        Assert.Equal(0, Vector3.Distance(target.forward, facing.transform.forward), 4);
        Assert.Equal(Vector3.forward, placed.transform.forward);
    }

    [Fact]
    public void ObliqueNearPutsThePlaneOnTheNearPlane()
    {
        Engine.Reset();
        ObliqueNear near = On<ObliqueNear>(new Vector3(0, 1, 0));
        Camera camera = near.gameObject.AddComponent<Camera>();
        // The camera is at y = 1 and the plane at y = -2; both test points lie on y = -2 at
        // different depths, and each must project to -1, the near end of the -1..1 depth range.
        near.plane = At(new Vector3(0, -2, 0));
        Engine.Frame();
        foreach (Vector3 point in new[] { new Vector3(1, -2, 5), new Vector3(-3, -2, 20) })
        {
            Vector3 seen = camera.worldToCameraMatrix.MultiplyPoint(point);
            Vector4 clip = camera.projectionMatrix * new Vector4(seen.x, seen.y, seen.z, 1);
            Assert.Equal(-1, clip.z / clip.w, 3);
        }
    }

    [Fact]
    public void RollABallIsPushedByTiltAndTurnsAsItRolls()
    {
        Engine.Reset();
        RollABall ball = On<RollABall>();
        ball.gameObject.AddComponent<Rigidbody>();
        ball.gameObject.AddComponent<Collider>();
        ball.speed = 600;
        // Tilting down the phone's y axis must push the ball along +x only.
        Input.acceleration = new Vector3(0, -1, 0);
        Game.Wait(1);
        Vector3 moved = ball.transform.position;
        Assert.True(moved.x > 1 && moved.y == 0 && moved.z == 0);
        // A circumference of pi a turn: the angle in radians is twice the way rolled.
        float turned = 2 * moved.x;
        Vector3 up = ball.transform.rotation * Vector3.up;
        // For example, if the ball rolled 1.5 units, turned is 3 radians and local up must be
        // about (0.141, -0.990).
        Assert.Equal(System.Math.Sin(turned), up.x, 3);
        Assert.Equal(System.Math.Cos(turned), up.y, 3);

        Input.acceleration = new Vector3(1, 0, 0);
        // The velocity is zeroed so that the next second measures only the new tilt, which must
        // move the ball along +z and leave x unchanged.
        ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Game.Wait(1);
        Assert.True(ball.transform.position.z > 1 && ball.transform.position.x == moved.x);
    }

    [Fact]
    public void RotateTurnsOneDegreeASecondAboutWorldUp()
    {
        Engine.Reset();
        Rotate rotate = On<Rotate>();
        Game.Wait(1);
        Assert.Equal(1, rotate.transform.eulerAngles.y, 3);
        Assert.Equal(0, rotate.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void RotationFollowsTheGyroscopeCalibratedAndSmoothed()
    {
        Engine.Reset();
        Rotation rotation = On<Rotation>();
        rotation.transform.rotation = Quaternion.Euler(0, 90, 0);
        // The phone held upright in the viewer, facing its heading.
        Input.gyro.attitude = new Quaternion(0.70710677f, 0, 0, 0.70710677f);
        // Two seconds let the smoothing settle on the starting heading of 90 degrees.
        Game.Wait(2);
        Assert.Equal(90, rotation.transform.eulerAngles.y, 2);
        // Turned 30 degrees to the left: a fifth of the way in the first frame, then all of it.
        Input.gyro.attitude = Quaternion.Euler(0, 0, 30) * Input.gyro.attitude;
        Engine.Frame();
        Assert.Equal(84, rotation.transform.eulerAngles.y, 2);
        Game.Wait(2);
        // Once settled, the heading is 90 - 30 = 60 and the pitch stays 0.
        Assert.Equal(60, rotation.transform.eulerAngles.y, 2);
        Assert.Equal(0, rotation.transform.eulerAngles.x, 2);
    }
}
