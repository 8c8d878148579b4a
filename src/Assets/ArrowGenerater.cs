/*
 * Spawns an arrow prefab for each complete three-value group after the first four values, tinting
 * it by index and giving it the handler and index so it reads its own group.
 */
using UnityEngine;


public class ArrowGenerater : MonoBehaviour
{
    public GameObject prefab;
    MessageHandler messageHandler;
    int NumOfArrow = 0;

    // Start is called before the first frame update
    void Start()
    {
        messageHandler = GetComponent<MessageHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        // With 10 values, arrows 0 and 1 spawn (7 and 10 needed) while arrow 2 waits for 13.
        while(messageHandler.values.Count >= 4 + 3*(NumOfArrow+1)){
            var obj= Instantiate(prefab);
            obj.transform.Find("default").gameObject.GetComponent<Renderer>().material.color
            = Color.HSVToRGB(NumOfArrow*0.3f,0.5f,1f);
            obj.GetComponent<Vector>().messageHandler = messageHandler;
            obj.GetComponent<Vector>().ArrowNumber = NumOfArrow;
            NumOfArrow += 1;   
        }
    }
}
