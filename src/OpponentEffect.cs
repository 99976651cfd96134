using UnityEngine;

/// <summary>
/// Logs the position, scale and collider size once at start; it requires a BoxCollider.
/// </summary>
public class OpponentEffect : MonoBehaviour {

    public Transform groundRef;
    // Use this for initialization
    void Start()
    {
        print("Pos : " + gameObject.transform.position);
        print("Scale : " + gameObject.transform.localScale);
        print("ColliderSize : " + gameObject.transform.GetComponent<BoxCollider>().bounds.size);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
