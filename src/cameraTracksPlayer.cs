using UnityEngine;

public class cameraTracksPlayer : MonoBehaviour
{

  
    public Transform player;
    float offsetX;
    
    // Use this for initialization
    void Start()
    {
        offsetX = 1.8f;
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        // Only x follows the player, kept 1.8 units to its right; y and z stay fixed.
        position.x = player.position.x + offsetX;
        transform.position = position;
    }
}
