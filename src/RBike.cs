/*
 * Drives a 2D physics motorbike, either player-controlled through touch buttons and a lean
 * joystick or AI-controlled through a difficulty-based throttle and ground probes, and handles
 * crashes, respawns, boosts and rider textures. Start reads upgrade and multiplayer settings,
 * caches the Rigidbody2D, places the bike at the saved checkpoint and starts the engine sound.
 * FixedUpdate does all per-step work once the game has started and is not paused, steering through
 * the shared _horizontal and _vertical values. ApplyTorqueBike, AddBForce and Addangularforce push
 * along the wheel-to-wheel direction and read the back-wheel ground hit left by the last
 * FixedUpdate. Crashes go through Exploid, which either respawns the bike through Regenerate or
 * turns the player into a ragdoll and schedules a level-fail notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RBike : MonoBehaviour
{
    /// <summary>
    /// Set to this in Start for every instance, AI bikes included, so it refers to whichever bike
    /// started last.
    /// </summary>
    public static RBike obj;
    Rigidbody2D body;
    public Rigidbody2D frontwheel, backwheel, charbody;
    public WheelJoint2D backwheeljoint, frontwheeljoint;
    public GameObject FSuspension, BWheelRod;
    public Transform COM;
    public Camera UICamera;

    /// <summary>
    /// Lean input. The player branch keeps it within -1 to 1, and FixedUpdate scales it into angvel
    /// each step.
    /// </summary>
    public float _horizontal;
    /// <summary>
    /// Throttle. The player's value stays within -1 to 1; the AI's can rise to a difficulty cap of
    /// up to 1.7 and fall to -1.
    /// </summary>
    float _vertical;
    /// <summary>
    /// Unit vector from the back wheel to the front wheel, recomputed at the start of every
    /// FixedUpdate step and used by all the force methods.
    /// </summary>
    Vector2 BikeDirection;
    RaycastHit hit;
    /// <summary>
    /// Drive force the player's grounded back wheel gets while not leaning forward; AddExtraForce
    /// raises it for a while and ResetForce puts it back to 1500.
    /// </summary>
    int movingforce = 1500;

    float angvel;
    public GameObject AnChar, PhChar, bike3d_col;
    GameObject fullset;
    float wheelradius;

    /// <summary>
    /// Becomes 1 once the player is turned into a ragdoll, and FixedUpdate does nothing while it is
    /// 1.
    /// </summary>
    public int holded;
    public bool IsMobile;

    public bool IsAi;

    public GameObject LeanJoyStick;

    RaycastHit2D rayHit_front, rayHit_back;

    public GameObject Hipp, rightLeg, leftleg, righthand, lefthand;
    public GameObject BikeParent;
    public Vector3 SafePointPos_MultiPlayer;
    public int MyRank;
    /// <summary>
    /// Keeps at most one Regenerate call pending; Regenerate clears it again.
    /// </summary>
    bool isRegenerating;
    /// <summary>
    /// Indexed with BikeUpgrade.current_bike - 1, so current_bike must be 1 to 15; bike 5, for
    /// example, reads 0.18.
    /// </summary>
    float[] SpeedVal = new float[15] { 0.1f, 0.11f, 0.12f, 0.15f, 0.18f, 0.20f, 0.25f, 0.28f, 0.30f, 0.32f, 0.35f, 0.35f, 0.38f, 0.38f, 0.40f };

    /// <summary>
    /// Clamp bounds for the joystick knob's x position: Mathf.Clamp(x, -7, -5), with -6 as its
    /// resting point.
    /// </summary>
    float maxRight = -7;
    float maxLeft = -5;


    Vector3 objPos = Vector3.zero;

    /// <summary>
    /// Drive force the AI passes to ApplyTorqueBike.
    /// </summary>
    int speed = 1500;

    /// <summary>
    /// Throttle added or removed per step for each touch on the forward or backward control; at
    /// 0.1, full throttle takes ten steps from zero.
    /// </summary>
    float Bikespeed = 0.1f;
    bool runOnce = true;

    float forceAdding = 200f;

    void Start()
    {
        Bikespeed = SpeedVal[BikeUpgrade.current_bike - 1];

        // Bikes 1 to 3 all end up at 0.10, so the table's 0.11 and 0.12 entries are replaced.
        if (BikeUpgrade.current_bike < 4)
            Bikespeed = 0.10f;
        else if (BikeUpgrade.current_bike < 3)
            Bikespeed = 0.10f;

        // An inspector value wins; otherwise the transform's parent is used.
        if (BikeParent == null && transform.parent)
            BikeParent = transform.parent.transform.gameObject;

        // A new run starts without a pending failure.
        Menu_BikeMaster.goingtoFail = false;
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            // A multiplayer AI bike uses its starting position as its first respawn point.
            if (IsAi)
                SafePointPos_MultiPlayer = transform.position;
        }

        if (!IsAi)
        {
            // The player's control camera is loaded from Resources; touch rays in FixedUpdate go
            // through it and ClearBikeSet destroys it.
            GameObject go = (GameObject)Instantiate(Resources.Load("UICamera(Controls)"));
            UICamera = go.GetComponent<Camera>();

            LeanJoyStick = GameObject.Find("LeanJoyStick");
        }
        else
        {
            // Multiplayer AI difficulty follows the selected world: 4 gives hard, 5 extrahard,
            // anything else medium. Outside multiplayer the inspector value stays.
            if (Menu_BikeMaster.IsMultiPlayer)
            {
                if (SelectWorld_BM.selectedWorld == 3)
                {
                    difficulty = Difficulty.medium;
                }
                else if (SelectWorld_BM.selectedWorld == 4)
                {
                    difficulty = Difficulty.hard;
                }
                else if (SelectWorld_BM.selectedWorld == 5)
                {
                    difficulty = Difficulty.extrahard;
                }
                else
                {
                    difficulty = Difficulty.medium;
                }
            }
        }

        // The arrow is shown only on the player's own bike in multiplayer.
        if ((Menu_BikeMaster.IsMultiPlayer && !IsAi))
        {
            //Mine Bike
            if (ArrowIndicator != null)
                ArrowIndicator.SetActive(true);
        }
        else
        {
            if (ArrowIndicator != null)
                ArrowIndicator.SetActive(false);
        }

        obj = this;
        body = GetComponent<Rigidbody2D>();

        // The centre of mass comes from COM's local position, which decides how the chassis tips
        // under force and torque.
        body.centerOfMass = new Vector2(COM.localPosition.x, COM.localPosition.y);

        // The follow camera tracks only the player's bike.
        if (SmoothFollowCs.mee && !IsAi)
        {
            SmoothFollowCs.mee.player = transform;
            SmoothFollowCs.mee.playerhead = Hipp.transform;
        }

        // Switching PhChar off and on again runs its disable and enable callbacks.
        PhChar.SetActive(false);
        PhChar.SetActive(true);
        // The front wheel's radius sizes the ground probes of both wheels.
        wheelradius = frontwheel.transform.GetComponent<CircleCollider2D>().radius;
        holded = 0;
        Debug.Log("GameController.savepoint" + GameController.savepoint);

        // Vector3.one marks "no checkpoint"; any other value moves the bike onto the saved point.
        if (GameController.savepoint != Vector3.one)
        {
            transform.position = GameController.savepoint;
        }

        IsMobile = true;

        if (SoundManager.obj)
        {
            SoundManager.obj.stopBikeSound();
            SoundManager.obj.playBikeSound(1, 0, true);
        }

        if (Menu_BikeMaster.IsMultiPlayer)
        {
            InvokeRepeating("ValuesUpdate", 0, 0.1f);
        }
    }

    /// <summary>
    /// Respawns the bike 2 units above its restart point (the AI's safe point or the player's
    /// savepoint), cuts the throttle and sets it upright. For example, a savepoint of (10, 3, 0)
    /// places it at (10, 5, 0).
    /// </summary>
    void Regenerate()
    {
        if (IsAi)
        {
            Vector3 vec = SafePointPos_MultiPlayer;
            vec.y += 2f;
            _vertical = 0;
            transform.position = vec;
        }
        else
        {
            Vector3 vec = GameController.savepoint;
            vec.y += 2f;
            _vertical = 0;
            transform.position = vec;
        }

        transform.rotation = Quaternion.Euler(Vector3.zero);

        // Clearing the flag lets ConvertAnimToPhyChar schedule another respawn.
        isRegenerating = false;
        Debug.Log("Regenerate AI...");
    }

    public void ConvertAnimToPhyChar()
    {
        // In multiplayer or for the AI a crash only schedules a respawn one second later; further
        // calls during that second are ignored.
        if (Menu_BikeMaster.IsMultiPlayer || IsAi)
        {
            if (!isRegenerating)
            {
                isRegenerating = true;
                Invoke("Regenerate", 1f);
            }
            return;
        }

        // The 2D bike is parented under the 3D collider body so it follows that body, and the
        // rider ragdoll is set free in the scene.
        RemoveJoints();
        bike3d_col.transform.parent = null;
        transform.parent = bike3d_col.transform;
        PhChar.transform.parent = null;
        if (holded == 0)
        {
            // Setting holded to 1 stops all FixedUpdate control for this bike.
            holded = IsMobile ? 1 : 1;
        }
        // The 3D body gets double the 2D bike's horizontal speed; a velocity of (5, 2) becomes
        // (10, 2, 0).
        bike3d_col.GetComponent<Rigidbody>().velocity = new Vector3(body.velocity.x * 2f, body.velocity.y, 0);
    }

    /// <summary>
    /// The ragdoll hips receive three times the chassis's horizontal speed before the limbs are
    /// freed. Each limb is freed by deactivating the GameObject that holds its HingeJoint.
    /// </summary>
    void RemoveJoints()
    {
        PhChar.transform.FindChild("Hips001").GetComponent<Rigidbody>().velocity = new Vector3(body.velocity.x * 3f, body.velocity.y, 0);
        rightLeg.GetComponent<HingeJoint>().gameObject.SetActive(false);
        leftleg.GetComponent<HingeJoint>().gameObject.SetActive(false);
        righthand.GetComponent<HingeJoint>().gameObject.SetActive(false);
        lefthand.GetComponent<HingeJoint>().gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys the crash body, ragdoll, animated rider and control camera, so UICamera must be
    /// assigned before this runs.
    /// </summary>
    public void ClearBikeSet()
    {
        Destroy(bike3d_col);
        Destroy(PhChar);
        Destroy(AnChar);
        Destroy(UICamera.gameObject);
    }

    /// <summary>
    /// In single-player and outside the editor scenes, this freezes the player's 2D bike and wheels
    /// as kinematic and hands motion to the 3D body. It then flags the pending failure and reports
    /// it after two seconds.
    /// </summary>
    public void ConvertBodyTo3D()
    {
        if (Menu_BikeMaster.IsMultiPlayer)
            return;

        if (Application.loadedLevelName != "LevelEditor" && Application.loadedLevelName != "LEVEL_USERS" && !IsAi)
        {
            Menu_BikeMaster.goingtoFail = true;
            SmoothFollowCs.mee.Islongview2 = false;
            GetComponent<Rigidbody2D>().isKinematic = true;
            // Because velocity is zeroed here, when Exploid then calls ConvertAnimToPhyChar the
            // velocities it copies are zero, and the launch comes only from Exploid's forces.
            body.velocity = new Vector2(0, 0);
            bike3d_col.GetComponent<Rigidbody>().isKinematic = false;
            frontwheel.isKinematic = backwheel.isKinematic = true;
            Debug.Log("notify lfail to GameCOntroller");

            Invoke("NotifyLevelFail", 2f);
            // The crash clip is skipped once the level is already complete.
            if (SoundManager.obj && !GameController.isLevelCompleted)
            {
                SoundManager.obj.PlaySource2Clip(0);
            }
        }
    }

    /// <summary>
    /// Reports the failure to the level editor's controller in the two editor scenes and to
    /// GameController everywhere else.
    /// </summary>
    void NotifyLevelFail()
    {
        Debug.Log("Notifying level fail.. in Rbike " + Application.loadedLevelName);

        if (Application.loadedLevelName != "LevelEditor" && Application.loadedLevelName != "LEVEL_USERS")
        {
            GameController.NotifyLevelFail();
        }
        else
        {
            LevelEditorController.NotifyLevelFail();
        }
    }

    /// <summary>
    /// Bikes tagged "Opponent" and AI bikes respawn at once, without the one-second delay. For the
    /// player, a crash freezes the bike, frees the ragdoll and, in single-player only, throws the
    /// bike body forward and up and the hips back and up.
    /// </summary>
    public void Exploid()
    {
        Debug.LogError("Explod---");

        if (transform.tag == "Opponent" || IsAi)
        {
            Regenerate();
            Debug.Log("Regenerate AI...");
            return;
        }

        ConvertBodyTo3D();
        ConvertAnimToPhyChar();

        // In multiplayer, ConvertBodyTo3D has returned without changes and ConvertAnimToPhyChar
        // has scheduled a respawn, so no forces are added.
        if (Menu_BikeMaster.IsMultiPlayer)
            return;

        bike3d_col.GetComponent<Rigidbody>().AddForce(500, 2000, 0);
        PhChar.transform.FindChild("Hips001").GetComponent<Rigidbody>().AddForce(-500, 6000, 0);
    }

    [HideInInspector]
    bool IsFinish = false;

    /// <summary>
    /// Locks the bike upright by freezing all 2D constraints and records the rank GameController
    /// holds at that moment.
    /// </summary>
    public void CheckFininshPoint()
    {
        IsFinish = true;
        transform.rotation = Quaternion.identity;

        body.freezeRotation = true;
        body.constraints = RigidbodyConstraints2D.FreezeAll;
        _vertical = 0;

        MyRank = GameController.MultiplayerRank;
        Debug.Log("AI FINISH.....");
    }


    void ValuesUpdate()
    {
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            if (GameController.isLevelCompleted)
            {
                return;
            }
        }
    }


    /// <summary>
    /// Stuck detection for the AI: the flag is set while the grounded bike moves forward at 1 or
    /// less, and the count adds up the time.
    /// </summary>
    bool isAiStrucked;
    float aiStruckedCount;

    /// <summary>
    /// Resets stuck detection after the delay so the difficulty ramp in FixedUpdate takes over the
    /// throttle again.
    /// </summary>
    IEnumerator UnFreezAi(float delay)
    {
        yield return new WaitForSeconds(delay);
        aiStruckedCount = 0;
        isAiStrucked = false;
    }

    /// <summary>
    /// Origin of the three 40-unit probes the AI casts while its back wheel is off the ground.
    /// </summary>
    public Transform rayCastPivote;

    void FixedUpdate()
    {
        if (BikeUpgrade.IsGamePaused || IsFinish || holded == 1 || !(BikeUpgrade.IsGameStart))
        {
            return;
        }

        // Each probe starts just below its wheel and casts the same distance further. Starting
        // outside the wheel's collider keeps the wheel itself from being reported.
        Vector2 pos = frontwheel.transform.position - transform.up * (wheelradius + 0.01f);
        Vector2 pb = backwheel.transform.position - transform.up * (wheelradius + 0.01f);

        rayHit_front = Physics2D.Raycast(pos, -(transform.up), wheelradius + 0.01f);
        rayHit_back = Physics2D.Raycast(pb, -(transform.up), wheelradius + 0.01f);

        BikeDirection = frontwheel.position - backwheel.position;
        BikeDirection.Normalize();

        // Lean turns into angular velocity at 120 per unit for the AI and 80 for the player; a
        // player lean of 0.5 gives -40.
        if (IsAi)
        {
            angvel = -_horizontal * 120;
        }
        else
        {
            angvel = -_horizontal * 80;
        }

        if (IsAi)
        {
            if (isAiStrucked)
            {
                aiStruckedCount += Time.fixedDeltaTime;
                // If the bike sits with forward speed at or under 1 for 2 s while grounded, the
                // throttle drops by 0.1 each step, not raised by the difficulty below, until
                // UnFreezAi clears the state after 0.15 s.
                if (aiStruckedCount >= 2f)
                {
                    _vertical -= 0.1f;
                    if (_vertical < -1)
                    {
                        _vertical = -1;
                    }

                    StartCoroutine(UnFreezAi(0.15f));
                }
            }


            // Throttle ramps by difficulty: easy adds 0.1 up to 1, medium 0.125 up to 1.25, hard
            // 0.25 up to 1.5, extrahard 0.35 up to 1.7. Hard reaches its cap from zero in six
            // steps.
            if (aiStruckedCount < 2f && difficulty == Difficulty.easy)
            {
                _vertical += 0.1f;
                if (_vertical > 1f)
                {
                    _vertical = 1f;
                }
            }

            else if (aiStruckedCount < 2f && difficulty == Difficulty.medium)
            {
                _vertical += 0.125f;
                if (_vertical > 1.25f)
                {
                    _vertical = 1.25f;
                }
            }
            else if (aiStruckedCount < 2f && difficulty == Difficulty.hard)
            {
                _vertical += 0.25f;
                if (_vertical > 1.5f)
                {
                    _vertical = 1.5f;
                }
            }

            else if (aiStruckedCount < 2f && difficulty == Difficulty.extrahard)
            {
                _vertical += 0.35f;
                if (_vertical > 1.7f)
                {
                    _vertical = 1.7f;
                }
            }

            // The current rotation is kept for the slerp used when no probe hits.
            Quaternion q = transform.rotation;

            Debug.Log("" + rayHit_back.collider + ":===rayHit_back");

            // With the back wheel grounded and angvel not negative, the AI drives and flags itself
            // stuck at forward speeds of 1 or less. Leaving the ground clears neither the flag nor
            // the count.
            if (rayHit_back.collider != null)
            {

                if (angvel >= 0)
                {
                    ApplyTorqueBike(speed);
                    if (body.velocity.x <= 1)
                    {
                        isAiStrucked = true;
                    }
                    else
                    {
                        isAiStrucked = false;
                    }
                }

                if (DirtEffect != null && rayHit_back.collider.tag == "Ground")
                {
                    DirtEffect.SetActive(true);
                }
            }

            if (rayHit_back.collider == null)
            {
                if (DirtEffect != null)
                {
                    DirtEffect.SetActive(false);
                }

                // The probes point along the pivot's right, along its down, and along the bike's
                // up turned 120 degrees about the pivot's forward axis.
                RaycastHit2D RayFront = Physics2D.Raycast(rayCastPivote.transform.position, rayCastPivote.TransformDirection(Vector3.right), 40);

                RaycastHit2D RayDown = Physics2D.Raycast(rayCastPivote.transform.position, rayCastPivote.TransformDirection(-Vector3.up), 40);


                RaycastHit2D emptyRay = Physics2D.Raycast(rayCastPivote.transform.position, Quaternion.AngleAxis(-120, rayCastPivote.transform.forward) * transform.up, 40);

                if (RayFront != null)
                    Debug.DrawRay(rayCastPivote.transform.position, rayCastPivote.TransformDirection(Vector3.right) * 20, Color.red);
                if (RayDown != null)
                    Debug.DrawRay(rayCastPivote.transform.position, rayCastPivote.TransformDirection(-Vector3.up) * 20, Color.red);
                if (emptyRay != null)
                    Debug.DrawRay(rayCastPivote.transform.position, (Quaternion.AngleAxis(-120, rayCastPivote.transform.forward) * transform.up) * 20, Color.red);



                // When all three hit, positive torque grows with difficulty from 500 to 750. The
                // pose itself is reset to level, so the torque acts only through angular velocity.
                if (RayFront != null && RayDown != null && emptyRay != null && RayFront.collider != null && RayDown.collider != null && emptyRay.collider != null)
                {

                    if (difficulty == Difficulty.easy)
                        body.AddTorque(500);

                    else if (difficulty == Difficulty.medium)
                        body.AddTorque(600);
                    else if (difficulty == Difficulty.hard)
                        body.AddTorque(700);
                    else if (difficulty == Difficulty.extrahard)
                        body.AddTorque(750);

                    transform.eulerAngles = Vector3.zero;

                }

                else if (emptyRay != null && RayDown != null && emptyRay.collider != null && RayDown.collider != null)
                {


                    if (difficulty == Difficulty.easy)
                        body.AddTorque(200);
                    else if (difficulty == Difficulty.medium)
                        body.AddTorque(300);
                    else if (difficulty == Difficulty.hard)
                        body.AddTorque(400);
                    else if (difficulty == Difficulty.extrahard)
                        body.AddTorque(450);

                    transform.eulerAngles = Vector3.zero;
                }

                else if (RayDown != null && RayDown.collider != null)
                {


                    if (difficulty == Difficulty.easy)
                        body.AddTorque(-200);
                    else if (difficulty == Difficulty.medium)
                        body.AddTorque(-300);
                    else if (difficulty == Difficulty.hard)
                        body.AddTorque(-400);
                    else if (difficulty == Difficulty.extrahard)
                        body.AddTorque(-450);

                    transform.eulerAngles = Vector3.zero;
                }

                else
                {

                    // With no hits the bike eases toward level; inside FixedUpdate, Time.deltaTime
                    // equals the fixed step, so at 0.02 each step closes 2 percent of the
                    // remaining angle.
                    transform.rotation = Quaternion.Slerp(q, Quaternion.Euler(0, 0, 0), 1 * Time.deltaTime);

                }
            }
        }
        else if (!IsAi)
        {
            // The joystick runs first and may overwrite _horizontal; the touch buttons then adjust
            // it. Several touches on one button stack within a step.
            JoyStickFunction();
            if (Input.touchCount > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    Ray ray = UICamera.ScreenPointToRay(touch.position);

                    // Touches are resolved with a 3D raycast through the control camera, matching
                    // hit objects by name.
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.transform.gameObject.name == "ForwardInput")
                        {
                            _vertical += Bikespeed;
                            if (_vertical > 1)
                            {
                                _vertical = 1;
                            }
                        }

                        if (hit.transform.gameObject.name == "BackwardInput")
                        {
                            _vertical -= Bikespeed;
                            if (_vertical < -1)
                            {
                                _vertical = -1;
                            }
                        }

                        if (hit.transform.gameObject.name == "LeftLean")
                        {
                            _horizontal -= 0.1f;
                            if (_horizontal < -1f)
                            {
                                _horizontal = -1f;
                            }
                        }
                        if (hit.transform.gameObject.name == "RightLean")
                        {
                            _horizontal += 0.1f;
                            if (_horizontal > 1f)
                            {
                                _horizontal = 1f;
                            }
                        }

                        if (hit.transform.gameObject.name == "LeanJoyStick")
                        {

                            if (_horizontal > 1)
                            {
                                _horizontal = 1f;
                            }
                            onPress = true;
                            // The drag origin is reset on every step the knob is touched, so the
                            // next JoyStickFunction call measures only the movement since the
                            // previous step.
                            initXpos = Input.mousePosition.x;
                        }
                    }
                }
            }
            else
            {
                // Lifting every finger drops throttle and lean to zero in a single step and ends
                // the joystick drag.
                _vertical = 0f;
                _horizontal = 0f;

                onPress = false;
            }
            if (_horizontal > 0)
            {
                CharController.obj.LeanForward();
            }
            else if (_horizontal < 0)
                CharController.obj.LeanBackWard();
            else
            {
                // With no lean, the pose follows the rider's local z angle: 45 to 90 leans
                // forward, 270 to 315 leans back, 10 to 45 or above 355 rides, and anything else
                // is normal. At 300, for example, the rider leans back.
                if (charbody.transform.localEulerAngles.z > 45 && charbody.transform.localEulerAngles.z < 90)
                    CharController.obj.LeanForward();
                else if (charbody.transform.localEulerAngles.z > 270 && charbody.transform.localEulerAngles.z < 315)
                    CharController.obj.LeanBackWard();
                else if (charbody.transform.localEulerAngles.z > 10 && charbody.transform.localEulerAngles.z < 45)
                    CharController.obj.RidePose();
                else if (charbody.transform.localEulerAngles.z <= 360 && charbody.transform.localEulerAngles.z > 355)
                    CharController.obj.RidePose();
                else
                    CharController.obj.LeanNormal();
            }
            // Throttle without lean pushes the hips back and up. Zero throttle gives them a slight
            // lift and turns off every long camera view.
            if (_vertical > 0 && _horizontal == 0)
            {
                CharController.obj.RidePose();
                Hipp.GetComponent<Rigidbody>().AddForce(-200, 400, 0);
            }
            else if (_vertical == 0)
            {
                Hipp.GetComponent<Rigidbody>().AddForce(10, 50, 0);
                runOnce = true;

                SmoothFollowCs.mee.Islongview = SmoothFollowCs.mee.Islongview2 = SmoothFollowCs.mee.Islongview3 = false;
            }
            else if (_vertical <= 0)
            {
                SmoothFollowCs.mee.Islongview = SmoothFollowCs.mee.Islongview2 = SmoothFollowCs.mee.Islongview3 = false;
            }
            // Forward speed of 2 or less also turns off the long views.
            if (body.velocity.x <= 2f)
            {
                SmoothFollowCs.mee.Islongview = SmoothFollowCs.mee.Islongview2 = SmoothFollowCs.mee.Islongview3 = false;
            }
            if (rayHit_back.collider != null)
            {
                // The movingforce drive applies only when angvel is not negative, meaning no
                // forward lean; forward lean drives with a fixed 1500 below.
                if (angvel >= 0)
                {
                    ApplyTorqueBike(movingforce);
                }
                if (DirtEffect != null && rayHit_back.collider.tag == "Ground")
                {
                    DirtEffect.SetActive(true);
                }
            }
            else
            {
                if (DirtEffect != null)
                {
                    DirtEffect.SetActive(false);
                }
            }
            if (angvel != 0)
            {
                // Leaning back sets angular velocity outright on every step. Leaning forward sets
                // it only while the front wheel is airborne or the bike is nearly stopped at
                // forward speed 0.2 or less.
                if (angvel > 0)
                    body.angularVelocity = angvel;
                else
                {
                    if (rayHit_front.collider == null)
                    {
                        body.angularVelocity = angvel;
                    }
                    if (rayHit_back.collider != null)
                    {
                        ApplyTorqueBike(1500);
                        if (body.velocity.x <= 0.2)
                        {
                            body.angularVelocity = angvel;
                        }
                        // While the back wheel is grounded, throttle also turns the front wheel,
                        // at -500 times the throttle.
                        frontwheel.AddTorque(-500f * _vertical);
                    }
                    else
                    {
                        if (rayHit_back.collider == null)
                        {
                            if (body.velocity.x <= 0.2)
                            {
                                body.angularVelocity = angvel;
                            }
                        }
                    }
                }
            }
            if (rayHit_back.collider == null)
            {
                // An airborne back wheel is spun at -100 times the throttle.
                backwheel.AddTorque(-100f * _vertical);
            }

            // Keeps the suspension visuals on the wheels: the rod's z angle comes from atan2
            // toward the back wheel, so a wheel 1 left and 1 below gives -135 degrees.
            FSuspension.transform.position = frontwheel.transform.position;
            Vector3 rodToWheel = backwheel.transform.position - BWheelRod.transform.position;
            Vector3 rodAngles = BWheelRod.transform.eulerAngles;
            float angle = Mathf.Atan2(rodToWheel.y, rodToWheel.x);
            rodAngles.z = (angle * Mathf.Rad2Deg);
            BWheelRod.transform.eulerAngles = rodAngles;
            // The player's forward speed is capped at 17; converting the Vector3 to the 2D
            // velocity drops its z.
            if (body.velocity.x >= 17)
            {
                body.velocity = new Vector3(17, body.velocity.y, 0);
            }

        }
    }

    private void removeForce()
    {
        forceAdding = 0f;
    }

    /// <summary>
    /// True while a boost runs, so SetBoosterForce ignores calls until it finishes.
    /// </summary>
    bool Isbooster;
    public float BoostSpeed = 1500f;

    public void SetBoosterForce()
    {
        if (!Isbooster)
        {
            StartCoroutine(AddBForce());
        }
    }

    /// <summary>
    /// Pushes linearly along BikeDirection with throttle times force, and only while x speed is
    /// between -15 and 18. A throttle of 1 with force 1500 gives a 1500 push.
    /// </summary>
    public void ApplyTorqueBike(int force)
    {
        if (body.velocity.x <= 18)
        {
            if (body.velocity.x >= -15)
                body.AddForce(_vertical * BikeDirection * force);
        }
    }

    /// <summary>
    /// Runs 200 rounds with a wait of at least 0.01 s each, so it lasts at least two seconds. It
    /// pushes only on rounds where the last FixedUpdate found the back wheel grounded.
    /// </summary>
    IEnumerator AddBForce()
    {
        Isbooster = true;
        for (int i = 0; i < 200; i++)
        {
            if (rayHit_back.collider != null)
            {
                body.AddForce(BikeDirection * BoostSpeed);
            }
            yield return new WaitForSeconds(.01f);
        }
        Isbooster = false;
    }

    /// <summary>
    /// Callers must start it as a coroutine. It runs 100 rounds of 12000 along the bike's up and
    /// 2000 along BikeDirection, only when the back wheel is grounded, and nothing stops two runs
    /// from stacking.
    /// </summary>
    public IEnumerator Addangularforce()
    {
        // Game time runs at its normal rate, so the scaled waits between pushes end.
        Time.timeScale = 1;
        for (int i = 0; i < 100; i++)
        {
            if (rayHit_back.collider != null)
            {
                body.AddForce(transform.up * 12000);
                body.AddForce(BikeDirection * 2000);
            }
            yield return new WaitForSeconds(.01f);

        }
    }

    /// <summary>
    /// Works only while JoyStickTest.joystickActivated is set. While dragging, the offset is half
    /// the pointer's x movement since the last step.
    /// </summary>
    void JoyStickFunction()
    {
        if (JoyStickTest.joystickActivated)
        {
            if (onPress)
            {
                xDeff = Input.mousePosition.x - initXpos;
                offset = xDeff * 0.5f;
            }
            else
            {
                // Once released, the offset halves each step: 0.5, 0.25, 0.125, then 0.0625, which
                // gives a lean of 0.625.
                offset = offset * 0.5f;
            }

            offset = Mathf.Clamp(offset, -1, 1);
            // Multiplying by 10 makes any offset of 0.1 or more a full lean; a 1-pixel drag gives
            // an offset of 0.5, and so a lean of 1.
            _horizontal = offset * 10f;

            if (_horizontal < -1)
            {
                _horizontal = -1f;
            }
            else if (_horizontal > 1)
            {
                _horizontal = 1f;
            }


            // The knob moves by the offset in world x and is clamped to -7 through -5; when
            // released it eases toward -6 at 10 times deltaTime.
            LeanJoyStick.transform.position = new Vector3(offset + LeanJoyStick.transform.position.x, LeanJoyStick.transform.position.y, LeanJoyStick.transform.position.z);
            objPos = LeanJoyStick.transform.position;
            objPos.x = Mathf.Clamp(LeanJoyStick.transform.position.x, maxRight, maxLeft);
            LeanJoyStick.transform.position = objPos;

            if (!onPress)
            {
                if (LeanJoyStick.transform.position.x >= maxRight || LeanJoyStick.transform.position.x <= maxLeft)
                {
                    LeanJoyStick.transform.position = Vector3.Lerp(LeanJoyStick.transform.position, new Vector3(-6f, LeanJoyStick.transform.position.y, LeanJoyStick.transform.position.z), 10 * Time.deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Raises the drive force for the given delay. When calls overlap, the first pending reset to
    /// fire returns the force to 1500 for all of them.
    /// </summary>
    public void AddExtraForce(int totalforce, float delay)
    {
        movingforce = totalforce;
        Invoke("ResetForce", delay);
    }

    void ResetForce()
    {
        movingforce = 1500;
    }

    /// <summary>
    /// The animated and ragdoll renderers get the same texture, so the rider looks alike before and
    /// after a crash.
    /// </summary>
    public void SetHelmetTexture(Texture txtr)
    {
        anim_helmet.material.mainTexture = txtr;
        ragdoll_helmet.material.mainTexture = txtr;
    }

    public void SetCharJacketTexture(Texture txtr)
    {

        anim_jacket.material.mainTexture = txtr;
        ragdoll_jacket.material.mainTexture = txtr;
    }

    public void SetCharPantTexture(Texture txtr)
    {

        anim_pant.material.mainTexture = txtr;
        ragdoll_pant.material.mainTexture = txtr;
    }

    public SkinnedMeshRenderer anim_helmet, ragdoll_helmet;
    bool onPress;
    float initXpos;
    float xDeff;
    float offset;
    public enum Difficulty
    {
        easy,
        medium,
        hard,
        extrahard,
    }
    /// <summary>
    /// The inspector default; Start replaces it for multiplayer AI bikes.
    /// </summary>
    public Difficulty difficulty = Difficulty.easy;
    public SkinnedMeshRenderer anim_jacket, ragdoll_jacket, anim_pant, ragdoll_pant;
    /// <summary>
    /// DirtEffect follows the back wheel's contact with "Ground"-tagged colliders; ArrowIndicator
    /// is set once in Start.
    /// </summary>
    public GameObject DirtEffect, ArrowIndicator;
    public Text Speed_txt;
}
