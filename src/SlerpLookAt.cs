using UnityEngine;

/// <summary>
/// Turns the prize-screen camera smoothly to look at its target while islookat is set.
/// </summary>
public class SlerpLookAt : MonoBehaviour
{
    public Transform target;
    public bool islookat = true;
    public float speed = 5f;

    private void Update()
    {
        if (islookat && target != null)
        {
            Quaternion look = Quaternion.LookRotation(target.position - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, look, speed * Time.deltaTime);
        }
    }
}
