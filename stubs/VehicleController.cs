// A small stand-in for the vehicle physics controller: no wheels or physics, only a speed that the
// throttle and brake inputs move.
using UnityEngine;

public class VehicleController : MonoBehaviour {
    private const float TOP_SPEED = 30;
    private const float ACCELERATION = 5;
    private const float BRAKE_DECELERATION = 15;

    /// <summary>
    /// m/s, negative when reversing.
    /// </summary>
    public float speed;
    public float throttleInput;
    public float brakeInput;
    public float steerInput;

    private void Update() {
        speed = Mathf.MoveTowards(speed, throttleInput * TOP_SPEED, ACCELERATION * Time.deltaTime);
        speed = Mathf.MoveTowards(speed, 0, brakeInput * BRAKE_DECELERATION * Time.deltaTime);
    }
}
