using UnityEngine;

public class SetQuaternion : MonoBehaviour
{
    MessageHandler messageHandler;
    
    // Start is called before the first frame update
    void Start()
    {
        messageHandler = GetComponent<MessageHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if(messageHandler.values.Count >= 4){
            // Values 1 and 2 go to z and y, the same axis order Vector uses.
            transform.rotation = new Quaternion(messageHandler.values[0],messageHandler.values[2],messageHandler.values[1],messageHandler.values[3]);
        }
    }
}
