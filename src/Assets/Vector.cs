/*
 * Points an arrow along its three-value group and scales it inversely to that vector's length,
 * destroying its root once values stay missing.
 */
using UnityEngine;

public class Vector : MonoBehaviour
{
    public MessageHandler messageHandler;
    public int ArrowNumber;
    int noValueCount = 0;
    Vector3 firstScale = Vector3.zero;
    float firstSize = 0.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        if(messageHandler.values.Count >= 4 +3*(ArrowNumber+1)){
            // Reads its group at 4+3*ArrowNumber, putting the second value into z and the third
            // into y.
            Vector3 output = new Vector3(messageHandler.values[4+3*ArrowNumber],messageHandler.values[4+3*ArrowNumber+2],messageHandler.values[4+3*ArrowNumber+1]);
            
            transform.LookAt(output + transform.position);
            if(firstSize == 0.0f){
                firstSize = output.magnitude;
                firstScale = transform.localScale;
            }else{
                // Example: first magnitude 2 and now 4 halves the first scale.
                transform.localScale = firstScale*firstSize / output.magnitude;
            }

            noValueCount = 0;
            return;
        }

        noValueCount += 1;

        // This happens after 61 consecutive FixedUpdate steps without enough values.
        if(noValueCount > 60){
            Destroy(transform.root.gameObject);
        }
    }
}
