/*
 * Reads text lines from a serial port on a background thread, storing the latest in message and
 * setting updated for the main thread to consume. ReadStart reopens the port with the current name
 * and rate, and ReadEnd stops the loop, joins and closes.
 */
using UnityEngine;
using System.IO.Ports;
using System.Threading;

public class SerialHandler : MonoBehaviour
{   
    public string message;
    public string portName = "COM1";
    public int bautRate = 115200;
    public bool updated = false;

    int bufferSize = 256;
    SerialPort serial;
    byte[] buffer;
    

    Thread thread;
    bool isActive = false;


    // Start is called before the first frame update
    void Start()
    {
        ReadStart();    
    }

    void OnDestroy(){
        if(isActive){
            ReadEnd();
        }
    }

    public void SetPort(string portname){
        portName = portname;
    }

    public void SetRate(int bautrate){
        bautRate = bautrate;
    }

    public void ReadStart(){
        if(isActive){
            ReadEnd();
        }

        buffer = new byte[bufferSize];
        serial = new SerialPort(portName,bautRate);

        try{
            serial.Open();
            serial.DtrEnable = true;
            serial.RtsEnable = true;
            serial.DiscardInBuffer();
            serial.ReadTimeout = 1000;
        } catch(System.Exception)
        {
            // On open failure nothing is marked active and no thread starts, so OnDestroy skips
            // ReadEnd.
            serial = null;
            return;
        }
        isActive = true;

        thread = new Thread(ReadData);
        thread.Start();
    }

    void ReadData(){
        while(isActive){
            try{
                message = serial.ReadLine();
                updated = true;
            }
            catch(System.TimeoutException){
                // No line within the 1000 ms timeout ends reading from inside this thread.
                ReadEnd();
            }
        }
    }

    public void ReadEnd(){
        isActive = false;
        // Joining the current thread would never return, so the reader skips Join when ending
        // itself.
        if(thread != Thread.CurrentThread){
            thread.Join();
        }
        serial.Close();
        thread = null;
        serial = null;
        buffer = null;
    }
}
