// Working replacements for two assets that the scripts use and the first commit lacks:
// SwipeControl (the carousel's drag input) and EffectSettings / CollisionInfo (an effect's
// collision event).
using System;
using UnityEngine;

/// <summary>
/// A drag inside the mouse rect moves currentValue by one per partWidth pixels (a drag to the left
/// shows the next item), kept within 0..maxValue; smoothValue eases toward currentValue each frame.
/// </summary>
public class SwipeControl : MonoBehaviour
{
    public int currentValue;
    public int maxValue;
    public float smoothValue;
    public float partWidth;
    public bool skipAutoSetup;
    Rect mouseRect = new Rect(0, 0, Screen.width, Screen.height);
    bool dragging;
    float dragStartX;
    int dragStartValue;

    public void SetMouseRect(Rect rect) { mouseRect = rect; }

    public void Setup()
    {
        currentValue = Mathf.Clamp(currentValue, 0, maxValue);
        smoothValue = currentValue;
    }

    void Start()
    {
        if (!skipAutoSetup) Setup();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && mouseRect.Contains(Input.mousePosition))
        {
            dragging = true;
            dragStartX = Input.mousePosition.x;
            dragStartValue = currentValue;
        }
        if (dragging && partWidth > 0)
            currentValue = Mathf.Clamp(dragStartValue + (int)((dragStartX - Input.mousePosition.x) / partWidth), 0, maxValue);
        if (!Input.GetMouseButton(0)) dragging = false;
        smoothValue = Mathf.Lerp(smoothValue, currentValue, Time.deltaTime * 10f);
        if (Mathf.Abs(smoothValue - currentValue) < 0.001f) smoothValue = currentValue;
    }
}

public class CollisionInfo : EventArgs { }

public class EffectSettings : MonoBehaviour
{
    public event EventHandler<CollisionInfo> CollisionEnter;

    public void OnCollisionHandler(CollisionInfo e)
    {
        Debug.Log("EffectSettings " + name + ": collision");
        if (CollisionEnter != null) CollisionEnter(this, e);
    }
}
