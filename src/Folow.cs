using UnityEngine;

public class Folow : MonoBehaviour
{
    private float _length;

    // Use this for initialization
    private void Start()
    {
        _length = transform.position.z - Camera.main.transform.position.z;
    }

    // Update is called once per frame
    private void Update()
    {
        float length = transform.position.z - Camera.main.transform.position.z;
        transform.Translate(new Vector3(0, 0, _length - length), Space.World);
    }
}
