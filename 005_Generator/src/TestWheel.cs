/*
 * Each frame, draws debug rays from the object's position: its local axes, its forward vector
 * flattened to the horizontal plane, a horizontal side vector derived from that, and a direction
 * that stays straight down until the roll angle passes 33 degrees.
 */
using UnityEngine;

public class TestWheel : MonoBehaviour {

    // Update is called once per frame
    private void Update() {
        // The object's forward vector
        Debug.DrawRay(transform.position, transform.forward * 10, Color.blue);

        // The object's up vector
        Debug.DrawRay(transform.position, transform.up * 10, Color.green);

        // The object's right vector
        Debug.DrawRay(transform.position, transform.right * 10, Color.red);

        Vector3 f = Vector3.down;

        // Yaw is normalized first, so -1 applies only when the yaw is exactly 180 degrees.
        float rotDir = normalizeAngle(transform.rotation.eulerAngles.y) == 180 ? -1 : 1;

        Vector3 u = transform.forward;
        // Zeroing y without normalizing shortens u as pitch grows.
        u.y = 0;
        u = u * rotDir;

        // For u = (0,0,1) this gives (-1,0,0).
        Vector3 right = Vector3.Cross(u, Vector3.up);

        // Exactly 180 degrees of roll fails the inner check, so f stays straight down.
        if (Mathf.Abs(normalizeAngle(transform.rotation.eulerAngles.z)) > 33) {
            if (Mathf.Abs(normalizeAngle(transform.rotation.eulerAngles.z)) < 180) {
                // The two negations cancel, so f = -up + right * sign(roll) / 2.
                f = -transform.up + -right * -Mathf.Sign(normalizeAngle(transform.rotation.eulerAngles.z)) / 2;
            }
        }

        // The real friction direction
        Debug.DrawRay(transform.position, f * 15, Color.gray);

        // The object's projected forward vector
        Debug.DrawRay(transform.position, u * 15, Color.cyan);

        Debug.DrawRay(transform.position, right * 15, Color.yellow);
    }

    private float normalizeAngle(float angle) {
        float a = angle;

        // Maps any angle into (-180, 180], for example 270 to -90 and -180 to 180.
        while (a <= -180) {
            a += 360;
        }

        while (a > 180) {
            a -= 360;
        }

        return a;
    }
}
