/*
 * Builds the garage row on Awake: one segment per car, laid out leftward from StartPoint at
 * SegmentWidth spacing. Each segment holds the car prefab at its first child and shows a lock
 * sprite for cars that are not opened. Five extra segments with hidden locks pad each end. Update
 * sets the orthographic camera size from the screen aspect.
 */
using UnityEngine;

public class GarageGenerator : MonoBehaviour
{
    public GameObject SegmentPrefab;
    public Transform StartPoint;
    public float SegmentWidth;
    public CarInfoList CarsList;

    public SpriteRenderer[] Locks;

    private void Awake()
    {
        Time.timeScale = 1;
        // Locks is rebuilt here with one entry per car, in the same order as CarsList.Cars.
        Locks = new SpriteRenderer[CarsList.Cars.Length];
        for (int i = 0; i < CarsList.Cars.Length; ++i)
        {
            var position = StartPoint.position + Vector3.left*SegmentWidth*i;
            var segment = GenerateSegment(position);
            // The segment prefab's first child is the parking spot, and the prefab needs a child
            // named Lock.
            var parkingPlace = segment.transform.GetChild(0);
            var car = Instantiate(CarsList.Cars[i].Car, parkingPlace.position, parkingPlace.rotation);
            car.transform.parent = segment.transform;
            var lockSprite = segment.transform.FindChild("Lock").GetComponentInChildren<SpriteRenderer>();
            lockSprite.gameObject.SetActive(!CarsList.Cars[i].IsOpened());
            Locks[i] = lockSprite;
        }
        for (int i = 0; i < 5; i++)
        {
            // Padding segments: five running rightward from StartPoint, and five past the last car
            // going leftward.
            GenerateSegment(StartPoint.position + Vector3.right * SegmentWidth * i).transform.FindChild("Lock").gameObject.SetActive(false);
            GenerateSegment(StartPoint.position + Vector3.left * SegmentWidth * (CarsList.Cars.Length + i)).transform.FindChild("Lock").gameObject.SetActive(false);            
        }
    }

    private float _prevAspect;

    private void Update()
    {
        var aspect = Camera.main.aspect;
        if (aspect != _prevAspect)
        {
            float minAspect = 0.5625f; // 9/16
            float maxAspect = 1.7777778f; // 16/9

            // t maps 9:16 to 0 and 16:9 to 1. For example, aspect 1.0 gives t ≈ 0.36 and a size of
            // about 6.04. Mathf.Lerp clamps t, so narrower or wider screens stay at 6.62 or 5.
            var t = (aspect - minAspect) / (maxAspect - minAspect);

            Camera.main.orthographicSize = Mathf.Lerp(5f, 6.62f, 1f - t);

            _prevAspect = aspect;
        }
    }

    private GameObject GenerateSegment(Vector3 position)
    {
        var go = Instantiate(SegmentPrefab, position, Quaternion.identity);
        go.transform.parent = transform;
        return go;
    }

}
