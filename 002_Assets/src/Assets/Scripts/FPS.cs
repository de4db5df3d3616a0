/*
 * Counts frames in Update and, once at least 1000 ms of scaled game time has passed, stores the
 * rate as frames per second. OnGUI draws that rate in a 50-pixel label at the top-right of the
 * screen.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    private int _FPS;
    private int _FPSFrame;
    private float _CurTime;
    private float _LastTime;
    void Start()
    {
        _LastTime = Time.time * 1000; 
    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width-50.0f,0, 50.0f, 20), "FPS:" + _FPS);
    }

    void Update()
    {
        _FPSFrame++;
        _CurTime = Time.time * 1000;
        if (_CurTime - _LastTime>= 1000)
        {
            _FPS = (int)(_FPSFrame / (_CurTime - _LastTime)*1000);
            _LastTime = _CurTime;
            _FPSFrame = 0;
        }
    }
}
