/*
 * Moves the pencil sprite 1 unit per tick between y = 20 (lifted) and y = -30 (writing), then runs
 * an optional callback on arrival.
 */
using UnityEngine;

public class PencilControl : MonoBehaviour
{
    public delegate void WriteFunc();
    public delegate void LiftFunc();
    [Header("铅笔")]
    public GameObject Pencil;
    [Header("影子")]
    public GameObject Shadow;
    private Vector2 LiftPosi;
    private Vector2 WritePosi;
    private string MoveType;
    private WriteFunc _WriteFunc;
    private LiftFunc _LiftFunc;
    void Start()
    {
        // 50 units apart, so a full stroke takes 50 ticks.
        LiftPosi = new Vector2(0, 20);
        WritePosi = new Vector2(0, -30);
        Pencil.transform.localPosition = LiftPosi;
    }

    /// <summary>
    /// Cancels any movement without running its callback.
    /// </summary>
    public void Stop()
    {
        CancelInvoke();
    }

    public void WriteDown(WriteFunc f = null)
    {
        MoveType = "Write";
        _WriteFunc = f;
        InvokeRepeating("MovePencil", 0, 0.001f);
    }

    public void Lift(LiftFunc f = null)
    {
        MoveType = "Lift";
        _LiftFunc = f;
        InvokeRepeating("MovePencil", 0, 0.001f);
    }
    /// <summary>
    /// Reads MoveType on every tick and compares only y. The callback runs once, on the tick that
    /// finds the target reached, and then the repeat is cancelled.
    /// </summary>
    void MovePencil()
    {
        Vector2 target = Pencil.transform.localPosition;


        if (MoveType == "Write")
        {
            if (target.y > WritePosi.y)
            {
                target.y--;
                Pencil.transform.localPosition = target;
            }
            else
            {
                if (_WriteFunc != null)
                {
                    _WriteFunc();
                }

                CancelInvoke("MovePencil");
            }
        }
        else
        {
            if (target.y < LiftPosi.y)
            {
                target.y++;
                Pencil.transform.localPosition = target;
            }
            else
            {
                if (_LiftFunc != null)
                {
                    _LiftFunc();
                }

                CancelInvoke("MovePencil");
            }
        }
        
    }
}
