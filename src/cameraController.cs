/*
 * Drives the field camera each frame. It reads the fieldGUI placement flags to decide whether
 * dragging is allowed, toggles a look-around zoom with C and a navigation mode with X, and pans
 * along world X while tilting a separate pivot. Dragging with Fire3 or left Control steers by
 * distance from the press point in mode 0, or follows mouse motion and leaves momentum in mode 1;
 * moveTo starts an eased glide that Update carries out. After movement, X is clamped to a range
 * derived from system's fieldWidth, the sky board and rain follow X, and a background sinks and
 * rises to swap its texture when the camera enters another field slot.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityScript.Lang;
using Random = UnityEngine.Random;

[Serializable]
public class cameraController : MonoBehaviour
{
    public float speed;
    public Transform pivot;
    /// <summary>
    /// Index 0 is the upper pitch bound and index 1 the lower, so the array needs at least two
    /// entries.
    /// </summary>
    public int[] angleLimit;
    /// <summary>
    /// Screen position of the mouse at drag start, with y measured from the top as in GUI
    /// coordinates; only x and y are used.
    /// </summary>
    public Vector3 initialPos;
    public Transform skyBoard;
    public GameObject fieldCollider;
    public Texture centerCursor;
    public Transform rain;
    public bool zoom;
    /// <summary>
    /// Seconds of random jitter left; Update counts it down and floors it at 0.
    /// </summary>
    public float shaking;
    public int currentField;
    /// <summary>
    /// Slot whose texture fieldBack currently shows; differing from currentField triggers the
    /// sink-and-swap sequence.
    /// </summary>
    public int currentBack;
    public Texture[] fieldTexture;
    public GameObject fieldBack;
    /// <summary>
    /// World X target of a glide started by moveTo; moving stays true until the camera is within
    /// 0.01 of it.
    /// </summary>
    public float moveToPos;
    public bool moving;
    public int navigationMode;
    /// <summary>
    /// X positions from the last two dragged frames in mode 1, used to derive momentum.
    /// </summary>
    public float lastPosition;
    public float lastlastPosition;
    public float momentum;
    /// <summary>
    /// Late-bound component references whose members are read through runtime property lookups.
    /// </summary>
    public object fieldGUI;
    public bool movable;
    public object system;
    public object recipeData;

    public virtual void Awake()
    {
        // Without an object named system, the whole camera GameObject is destroyed instead of
        // wiring the references.
        if (GameObject.Find("system"))
        {
            this.system = GameObject.Find("system").GetComponent("system");
            this.fieldGUI = GameObject.Find("GUI").GetComponent("fieldGUI");
            this.recipeData = GameObject.Find("recipeData").GetComponent("recipeData");
        }
        else
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        return;
    }

    public virtual void Start()
    {
        this.fieldCollider = GameObject.Find("fieldCollider");
        return;
    }

    public virtual void Update()
    {
        // Placing an item or machine blocks drag start, dragging and the drag cursor.
        if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.fieldGUI, "placingItem")) || RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this.fieldGUI, "placingMachine")))
        {
            this.movable = false;
        }
        else
        {
            this.movable = true;
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            this.zoom = !this.zoom;
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            this.navigationMode = this.navigationMode == 0 ? 1 : 0;
        }
        if (this.zoom)
        {
            if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.1f)
            {
                // eulerAngles returns 0..360, so the applied yaw is read back and values of 180 or
                // more are shifted, e.g. 355 becomes -5, keeping the ±10 clamp centred on forward
                // rather than snapping 355 to 10.
                float yaw = this.transform.localRotation.eulerAngles.y + Input.GetAxis("Mouse X");
                Quaternion rotation = this.transform.localRotation;
                Vector3 euler = rotation.eulerAngles;
                euler.y = yaw;
                rotation.eulerAngles = euler;
                this.transform.localRotation = rotation;
                yaw = this.transform.localRotation.eulerAngles.y;
                if (yaw >= 180)
                {
                    yaw -= 360;
                }
                rotation = this.transform.localRotation;
                euler = rotation.eulerAngles;
                euler.y = Mathf.Clamp(yaw, -10, 10);
                rotation.eulerAngles = euler;
                this.transform.localRotation = rotation;
            }
            if (Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.1f)
            {
                // Subtracting Mouse Y makes an upward mouse move lower the x angle; the same remap
                // then keeps the tilt within 30..60.
                float tilt = this.transform.localRotation.eulerAngles.x - Input.GetAxis("Mouse Y");
                Quaternion rotation = this.transform.localRotation;
                Vector3 euler = rotation.eulerAngles;
                euler.x = tilt;
                rotation.eulerAngles = euler;
                this.transform.localRotation = rotation;
                tilt = this.transform.localRotation.eulerAngles.x;
                if (tilt >= 180)
                {
                    tilt -= 360;
                }
                rotation = this.transform.localRotation;
                euler = rotation.eulerAngles;
                euler.x = Mathf.Clamp(tilt, 30, 60);
                rotation.eulerAngles = euler;
                this.transform.localRotation = rotation;
            }
            // Lerp by deltaTime*2 closes part of the gap each frame, easing the field of view
            // toward 25 while zoomed and toward 45 otherwise.
            this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 25, Time.deltaTime * 2);
        }
        else
        {
            // Outside zoom, local rotation is reset to a fixed 51° each frame, discarding any
            // look-around.
            Quaternion rotation = this.transform.localRotation;
            rotation.eulerAngles = new Vector3(51, 0, 0);
            this.transform.localRotation = rotation;
            this.camera.fieldOfView = Mathf.Lerp(this.camera.fieldOfView, 45, Time.deltaTime * 2);
        }
        // Y is flipped so the position matches initialPos and the OnGUI rectangles.
        Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        // A fresh press cancels any glide and momentum and records the anchor for mode 0.
        if (this.movable && (Input.GetButtonDown("Fire3") || Input.GetKeyDown(KeyCode.LeftControl)))
        {
            this.moving = false;
            this.initialPos = mouse;
            this.momentum = 0;
        }
        // Pivot pitch is remapped to -180..180 so comparisons with angleLimit work for negative
        // angles.
        float pitch = this.pivot.rotation.eulerAngles.x;
        if (pitch >= 180)
        {
            pitch -= 360;
        }
        if (this.movable && (Input.GetButton("Fire3") || Input.GetKey(KeyCode.LeftControl)))
        {
            this.moving = false;
            if (this.navigationMode == 0)
            {
                Vector2 offset = mouse - (Vector2)this.initialPos;
                // Speed grows with distance from the anchor, capped at 200 px: offset.y 100 with
                // speed 50 gives 100/200*50 = 25° per second, applied only while pitch is still
                // inside the limit.
                if (offset.y > 0 && pitch < this.angleLimit[0])
                {
                    pitch += Mathf.Clamp(offset.y, 0.01f, 200) / 200 * this.speed * Time.deltaTime;
                }
                else if (offset.y < 0 && pitch > this.angleLimit[1])
                {
                    // Dividing the negative clamped offset by -200 yields a positive fraction, and
                    // the -1 turns it into a downward step.
                    pitch += Mathf.Clamp(offset.y, -200, -0.01f) / -200 * this.speed * -1 * Time.deltaTime;
                }
                if (offset.x > 0)
                {
                    // Horizontal pan uses a tenth of speed: offset.x 100 with speed 50 moves 2.5
                    // units per second.
                    this.transform.Translate(Vector3.right * (Mathf.Clamp(offset.x, 0.01f, 200) / 200) * this.speed * 0.1f * Time.deltaTime, Space.World);
                }
                else if (offset.x < 0)
                {
                    this.transform.Translate(Vector3.right * (Mathf.Clamp(offset.x, -200, -0.01f) / -200) * this.speed * 0.1f * -1 * Time.deltaTime, Space.World);
                }
            }
            else
            {
                // Momentum is X two frames ago minus X now, so a rightward drag gives a negative
                // value that keeps the camera drifting right after release.
                this.momentum = this.lastlastPosition - this.transform.position.x;
                float mouseY = Input.GetAxis("Mouse Y");
                float mouseX = Input.GetAxis("Mouse X");
                pitch -= mouseY * this.speed * Time.deltaTime;
                if (mouseX != 0)
                {
                    // The camera moves opposite to the mouse, as if the scene were being dragged.
                    this.transform.Translate(Vector3.right * mouseX * -1 * this.speed * 0.2f * Time.deltaTime, Space.World);
                }
                this.lastlastPosition = this.lastPosition;
                this.lastPosition = this.transform.position.x;
            }
        }
        else if (this.momentum != 0)
        {
            // After release, X shifts by half the momentum each frame while momentum shrinks
            // toward 0 by deltaTime, so 0.3 fades out within 0.3 seconds.
            Vector3 s = this.transform.position;
            s.x = this.transform.position.x - this.momentum * 0.5f;
            this.transform.position = s;
            this.momentum = Mathf.MoveTowards(this.momentum, 0, Time.deltaTime);
        }
        if (this.moving)
        {
            // Momentum is cleared so drift cannot fight the glide.
            this.momentum = 0;
            Vector3 u = this.transform.position;
            // Step size grows with remaining distance: 10 units away at deltaTime 0.02 moves
            // (10+1)*5*0.02 = 1.1 units, and MoveTowards never overshoots.
            u.x = Mathf.MoveTowards(this.transform.position.x, this.moveToPos, Time.deltaTime * (Mathf.Abs(this.transform.position.x - this.moveToPos) + 1) * 5);
            this.transform.position = u;

            if (Mathf.Abs(this.transform.position.x - this.moveToPos) < 0.01f)
            {
                this.moving = false;
            }
        }
        Vector3 w = this.skyBoard.position;
        w.x = this.transform.position.x;
        this.skyBoard.position = w;

        // When not dragging, pitch settles toward the nearest multiple of 20 at 50° per second,
        // e.g. 33 moves toward 40.
        if (!Input.GetButton("Fire3") && !Input.GetKey(KeyCode.LeftControl))
        {
            pitch = Mathf.MoveTowards(pitch, 20 * Mathf.Round(pitch / 20), Time.deltaTime * 50);
        }

        Quaternion pivotRotation = this.pivot.rotation;
        Vector3 pivotAngles = pivotRotation.eulerAngles;
        pivotAngles.x = Mathf.Clamp(pitch, (float)this.angleLimit[1], (float)this.angleLimit[0]);
        pivotRotation.eulerAngles = pivotAngles;
        this.pivot.rotation = pivotRotation;
        Vector3 cameraPosition = this.transform.position;
        // X is kept between -10 and fieldWidth*12-8, e.g. 52 when fieldWidth is 5; the arithmetic
        // is late-bound and unboxed to float.
        cameraPosition.x = Mathf.Clamp(this.transform.position.x, -10, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.system, "fieldWidth"), 12), 8)));
        this.transform.position = cameraPosition;
        Vector3 rainPosition = this.rain.position;
        rainPosition.x = this.transform.position.x;
        this.rain.position = rainPosition;
        // Jitter adds up to ±1° to local x and y each frame; outside zoom the reset above keeps it
        // from accumulating.
        if (this.shaking > 0)
        {
            Quaternion shakeRotation = this.transform.localRotation;
            Vector3 shakeAngles = shakeRotation.eulerAngles;
            shakeAngles.x = this.transform.localRotation.eulerAngles.x + Random.Range(-1f, 1f);
            shakeRotation.eulerAngles = shakeAngles;
            this.transform.localRotation = shakeRotation;
            shakeRotation = this.transform.localRotation;
            shakeAngles = shakeRotation.eulerAngles;
            shakeAngles.y = this.transform.localRotation.eulerAngles.y + Random.Range(-1f, 1f);
            shakeRotation.eulerAngles = shakeAngles;
            this.transform.localRotation = shakeRotation;
            this.shaking -= Time.deltaTime;
            if (this.shaking < 0)
            {
                this.shaking = 0;
            }
        }
        // Multiplying by about 1/12 treats each field slot as 12 units wide, e.g. x 40 gives 3.33,
        // rounded to slot 3; the clamp to 0..8 means fieldTexture needs nine entries.
        this.currentField = Mathf.RoundToInt(this.transform.position.x * 0.08333333f);
        this.currentField = Mathf.Clamp(this.currentField, 0, 8);
        // A matching slot lets the background rise toward y -1 at 100 units per second.
        if (this.currentField == this.currentBack)
        {
            Vector3 backPosition = this.fieldBack.transform.position;
            backPosition.y = Mathf.MoveTowards(this.fieldBack.transform.position.y, -1, Time.deltaTime * 100);
            this.fieldBack.transform.position = backPosition;
        }
        else
        {
            Vector3 backPosition = this.fieldBack.transform.position;
            backPosition.y = Mathf.MoveTowards(this.fieldBack.transform.position.y, -12, Time.deltaTime * 100);
            this.fieldBack.transform.position = backPosition;
            // Once below -11 the texture is swapped and the background jumps to -10, and recording
            // currentBack makes later frames raise it again with the new texture.
            if (this.fieldBack.transform.position.y < -11)
            {
                this.fieldBack.renderer.material.SetTexture("_MainTex", this.fieldTexture[this.currentField]);
                backPosition = this.fieldBack.transform.position;
                backPosition.y = -10;
                this.fieldBack.transform.position = backPosition;
                this.currentBack = this.currentField;
            }
        }
        return;
    }

    public virtual void OnGUI()
    {
        // No drag cursor is drawn while placing.
        if (!this.movable)
        {
            return;
        }
        if (Input.GetButton("Fire3") || Input.GetKey(KeyCode.LeftControl))
        {
            // Mode 0 marks the fixed anchor, while mode 1 follows the mouse; both draw a 100 by
            // 100 texture centred on the point.
            if (this.navigationMode == 0)
            {
                GUI.DrawTexture(new Rect(this.initialPos.x - 50, this.initialPos.y - 50, 100, 100), this.centerCursor);
            }
            else
            {
                GUI.DrawTexture(new Rect(Input.mousePosition.x - 50, Screen.height - Input.mousePosition.y - 50, 100, 100), this.centerCursor);
            }
        }
        return;
    }

    /// <summary>
    /// n becomes the world X target directly, and the X clamp in Update still applies during the
    /// glide.
    /// </summary>
    public virtual void moveTo(int n)
    {
        float value;
        this.moving = true;
        value = (float)n;
        this.moveToPos = value;
    }
}
