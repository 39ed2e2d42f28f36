using UnityEngine;

public class spawnSpawners : MonoBehaviour {

    Rect _Load;
    /// <summary>
    /// The serialized prefab is kept for assignment in the editor.
    /// </summary>
    public GameObject prefabSpawn;

    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () 
    {
    }

    void OnGUI()
    {
    }
}
