/*
 * Runs a round-based fight between two Fighter objects. It spawns them from prefabs, times each
 * round, scores it by comparing health, and counts wins, losses and draws for slot 0. Update works
 * only in Game mode. It reads keyboard test keys, lays out the GUI on its first live frame, and
 * calls Stop on timeout or, with two fighters, when exactly one is inactive. Stop scores the round
 * and End sets roundEnd. Update then waits StartDelay seconds and calls Restart to respawn both
 * fighters. OnGUI draws health bars, win icons, the timer and touch buttons that drive
 * Fighters[0].
 */
using UnityEngine;

public class FightingInterface : MonoBehaviour
{
    /// <summary>
    /// Set in Start. GetIndex reads it.
    /// </summary>
    public static FightingInterface Instance;
    // Fighter and the rounds need the computer's fighter in slot 1, so it is spawned by default.
    public bool OnePlayerMode = false;

    /// <summary>
    /// When set, Update moves the main camera along z to Fighters[0]'s z each frame and leaves x
    /// and y unchanged.
    /// </summary>
    public bool LinkedCamera;
    /// <summary>
    /// Indexed by slot: Positions[0] and FightersPrefabs[0] spawn the player, index 1 spawns the
    /// opponent.
    /// </summary>
    public Vector3[] Positions;
    public Fighter[] FightersPrefabs;
    /// <summary>
    /// Slot 0 is controlled by input; slot 1 gets FighterAI. Both are replaced on every Restart.
    /// </summary>
    public Fighter[] Fighters = new Fighter[2];

    public Texture2D HealthTexture, HealthBackground, WinIcon, AttackButton, BlockButton, SecAttackButton, ForwardButton, BackwardButton, JumpButton, MagicButton;

    public GUIText EndMessageWin, EndMessageLoose, EndMessageDraw;

    /// <summary>
    /// Wins or Looses reaching this ends the match in End. With 2, that is best of three, and draws
    /// do not count.
    /// </summary>
    public int WinsToWin = 2;

    /// <summary>
    /// Round length in seconds.
    /// </summary>
    public float RoundTime = 90f;

    public Color timerColor = Color.red;

    public string WinSound, LooseSound;
    public string[] AttackSound, SecondAttackSound, BlockSound, DamageSound, MagicSound;
    public string JumpSound;
    public string[] MoveSound;
    
    /// <summary>
    /// Seconds elapsed in the current round. RealStart and Stop reset it to zero.
    /// </summary>
    public float roundTimer;
    /// <summary>
    /// Counted from slot 0's side, and kept across Restart.
    /// </summary>
    public int Wins, Looses, Draws;

    /// <summary>
    /// True from Stop until End lets the match go on. While true, Update skips the timer and
    /// knockout checks, and OnGUI shows no buttons or timer.
    /// </summary>
    public bool stoped;

    /// <summary>
    /// One eighth of the shorter screen side, used as the unit for every GUI rect.
    /// </summary>
    private float defaultButtonSize;
    private Rect timerRect, leftHealthRect, rightHealthRect, realLeftHealthRect, realRightHealthRect, leftWinRect, rightWinRect, attackRect, blockRect, secAttackRect, forwardRect, backwardRect, jumpRect, magicRect;
    private GUIStyle timerStyle;
    /// <summary>
    /// Makes RealStart run only once.
    /// </summary>
    private bool started;

    void Start()
    {
        Instance = this;
        Spawn();
    }

    /// <summary>
    /// The fighter's slot: 0 for the player's fighter, 1 for the other, so each plays its own sounds.
    /// </summary>
    public static int GetIndex(Fighter f)
    {
        // Anything not in slot 0, null included, gets 1.
        return f == Instance.Fighters[0] ? 0 : 1;
    }

    void Spawn()
    {
        Fighters[0] = (GameObject.Instantiate(FightersPrefabs[0].gameObject, Positions[0], FightersPrefabs[0].transform.rotation) as GameObject).GetComponent<Fighter>();
        if (!OnePlayerMode)
        {
            Fighters[1] = (GameObject.Instantiate(FightersPrefabs[1].gameObject, Positions[1], FightersPrefabs[1].transform.rotation) as GameObject).GetComponent<Fighter>();
            // The opponent is turned 180 degrees about y, given FighterAI and the AI flag, and has
            // its Speed halved.
            Fighters[1].transform.Rotate(new Vector3(0, 180, 0));
            Fighters[1].gameObject.AddComponent(typeof(FighterAI));
            Fighters[1].Speed /= 2;
            Fighters[1].AI = true;
        }
    }

    void RealStart()
    {
        // For example, 1280x720 gives 720 / 8 = 90 pixels.
        defaultButtonSize = Mathf.Min(Screen.width, Screen.height) / 8f;
        roundTimer = 0f;

        InitElements();
    }

    void Restart()
    {
        try
        {
            // Switches off the "sceneNew" audio that Update switches on at low health. The
            // exception from a missing object is swallowed.
            GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = false;
        }
        catch { }
        // Only the fighters are rebuilt; Wins, Looses and Draws carry over.
        Destroy(Fighters[0].gameObject);
        Destroy(Fighters[1].gameObject);
        Spawn();
    }

    void InitElements()
    {
        // With 1280 wide and unit 90, x = 640 - 45 = 595, a 90 pixel square at the top.
        timerRect = new Rect(Screen.width / 2 - defaultButtonSize / 2, 10, defaultButtonSize, defaultButtonSize);

        timerStyle = new GUIStyle();
        timerStyle.alignment = TextAnchor.MiddleCenter;
        timerStyle.fontSize = 60;
        timerStyle.normal.textColor = this.timerColor;

        // Bars are 4 units wide and half a unit tall. With unit 90, the left bar starts at x 99
        // and the right bar at 1280 - 99 - 360 = 821.
        leftHealthRect = new Rect(defaultButtonSize * 1.1f, 10, defaultButtonSize * 4, defaultButtonSize / 2);
        rightHealthRect = new Rect(Screen.width - defaultButtonSize * 1.1f - defaultButtonSize * 4, 10, defaultButtonSize * 4, defaultButtonSize / 2);

        // These start equal to the backgrounds; DrawHealth resizes them every frame.
        realLeftHealthRect = new Rect(leftHealthRect.x, 10, defaultButtonSize * 4, defaultButtonSize / 2);
        realRightHealthRect = new Rect(rightHealthRect.x, 10, defaultButtonSize * 4, defaultButtonSize / 2);

        // A row of quarter-unit win icons sits just under each bar.
        leftWinRect = new Rect(leftHealthRect.x, 20 + defaultButtonSize / 2, defaultButtonSize / 4, defaultButtonSize / 4);
        rightWinRect = new Rect(rightHealthRect.x, 20 + defaultButtonSize / 2, defaultButtonSize / 4, defaultButtonSize / 4);

        // Each button row is measured from the screen bottom, minus 10 and
        // Interface.bannerRect.height. With height 720, unit 90 and a zero banner height, the
        // attack button's y is 620 and the magic button's y is 507.5.
        attackRect = new Rect(defaultButtonSize * 0.25f, Screen.height - defaultButtonSize - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);

        blockRect = new Rect(Screen.width - defaultButtonSize * 1.5f, Screen.height - defaultButtonSize * 2.25f - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);

        secAttackRect = new Rect(Screen.width - defaultButtonSize * 1.5f, Screen.height - defaultButtonSize - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);

        magicRect = new Rect(defaultButtonSize * 0.25f, Screen.height - defaultButtonSize * 2.25f - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);

        forwardRect = new Rect(defaultButtonSize * 3, Screen.height - defaultButtonSize - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);
        backwardRect = new Rect(defaultButtonSize, Screen.height - defaultButtonSize - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);
        jumpRect = new Rect(defaultButtonSize * 2, Screen.height - defaultButtonSize * 2 - 10 - Interface.bannerRect.height, defaultButtonSize, defaultButtonSize);
    }

    /// <summary>
    /// MinZ and MaxZ bound CanMove. StartDelay is the pause in seconds before respawning.
    /// </summary>
    public float MinZ = -5, MaxZ = 5, StartDelay = 3;
    public bool roundEnd = false;

    float startTimer = 0;

    void Update()
    {
        // Outside Game mode nothing here advances, so the round and delay timers freeze.
        if (UserInterface.Instance.Mode != InterfaceMode.Game)
        {
            return;
        }
        // Either fighter under a third of its MaxHealth turns on the "sceneNew" AudioSource, but
        // only while SoundPlayer.Enabled.
        if (Fighters[0].Health < Fighters[0].MaxHealth / 3)
        {
            if (SoundPlayer.Enabled)
            {
                try
                {
                    GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = true;
                }
                catch { }
            }
        }
        if (!OnePlayerMode)
        {
            if (Fighters[1].Health < Fighters[1].MaxHealth / 3)
            {
                if (SoundPlayer.Enabled)
                {
                    try
                    {
                        GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled = true;
                    }
                    catch { }
                }
            }
        }
        if (LinkedCamera)
            Camera.main.transform.position += new Vector3(0.0f, 0.0f, Fighters[0].transform.position.z - Camera.main.transform.position.z);
        // While a round is over, only the delay counts; input, the round timer and knockout checks
        // are skipped until Restart.
        if (roundEnd)
        {
            if (startTimer > StartDelay)
            {
                startTimer = 0;
                roundEnd = false;
                Restart();
            }
            else
            {
                startTimer += Time.deltaTime;
            }
            return;
        }
        Test();
        // RealStart reads the screen size once here, so the rects do not follow later resolution
        // changes.
        if (!started)
        {
            RealStart();
            started = true;
        }
        if (!stoped)
        {
            // The round stops on the first frame roundTimer exceeds RoundTime, just after 90
            // seconds by default.
            if (roundTimer > RoundTime)
                Stop();
            else
                roundTimer += Time.deltaTime;
            // Exactly one inactive fighter ends the round. If both are inactive, only the timeout
            // ends it.
            if (!OnePlayerMode)
            {
                if (Fighters[0].Active && !Fighters[1].Active)
                    Stop();
                if (!Fighters[0].Active && Fighters[1].Active)
                    Stop();
            }
        }
    }

    void Test()
    {
        if (Input.GetKeyDown(KeyCode.F1))
            Fighters[0].TakeDamage(10);
        // GetKey repeats every held frame, for moving, jumping and blocking. GetKeyDown (F1 for 10
        // damage, and attack) fires once per press.
        if (Input.GetKey(KeyCode.Q))
            Fighters[0].MoveForward();
        if (Input.GetKey(KeyCode.A))
            Fighters[0].MoveBackward();
        
        if (Input.GetKey(KeyCode.Space))
            Fighters[0].DoJump();
        if (Input.GetKeyDown(KeyCode.LeftControl))
            Fighters[0].DoAttack();
        if (Input.GetKey(KeyCode.W))
            Fighters[0].DoBlock();
    }

    private bool cameraMode = true;

    void Stop()
    {
        // The roundEnd guard keeps a round from being scored twice.
        if (!roundEnd)
        {
            roundTimer = 0f;
            stoped = true;

            // Health alone decides the round: 40 against 25 is a win, and equal health, such as
            // both full at timeout, is a draw.
            if (Fighters[0].Health > Fighters[1].Health)
                Wins++;
            else if (Fighters[0].Health == Fighters[1].Health)
                Draws++;
            else
                Looses++;

            // Each fighter dies at zero or less and stands otherwise, so both can die in one
            // round.
            if (Fighters[0].Health <= 0)
                Fighters[0].DoDeath();
            if (Fighters[0].Health > 0)
                Fighters[0].Stand();
            if (Fighters[1].Health <= 0)
                Fighters[1].DoDeath();
            if (Fighters[1].Health > 0)
                Fighters[1].Stand();
            End();
        }
    }

    void End()
    {
        // Set before the match check, so Update always runs the delay and Restart afterwards.
        roundEnd = true;
        if (Wins >= WinsToWin)
        {
            SoundPlayer.PlaySound(WinSound);
            UserInterface.Instance.Win();
        }
        else
        {
            if (Looses >= WinsToWin)
            {
                SoundPlayer.PlaySound(LooseSound);
                UserInterface.Instance.Loose();
            }
            else
            {
                // For a continuing match, a win sound plays if the opponent is inactive or behind,
                // and a loss sound if slot 0 is inactive or behind. A draw with both active plays
                // neither.
                if (!Fighters[1].Active || Fighters[0].Health > Fighters[1].Health)
                {
                    SoundPlayer.PlaySound(WinSound);
                }
                else
                {
                    if (!Fighters[0].Active || Fighters[1].Health > Fighters[0].Health)
                        SoundPlayer.PlaySound(LooseSound);
                }
                // Cleared only when the match goes on. After Win or Loose it stays true, so the
                // respawned round's timer does not run.
                stoped = false;
            }
        }
    }
    void OnGUI()
    {
        // Buttons and the timer show only in a live round; health and win icons show throughout
        // Game mode.
        if (UserInterface.Instance.Mode == InterfaceMode.Game)
        {
            if (!stoped)
            {
                if (roundEnd)
                {
                    DrawHealth();
                    DrawWins();
                }
                else
                {
                    DrawButtons();
                    DrawHealth();
                    DrawTimer();
                    DrawWins();
                }
            }
            else
            {
                DrawHealth();
                DrawWins();
            }
        }
    }

    private void DrawButtons()
    {
        if (UserInterface.Instance.Mode == InterfaceMode.Game)
        {
            // A button is drawn only when its texture is set. GUI.Button returns true once per
            // click, giving one attack per tap.
            if (AttackButton != null)
                if (GUI.Button(attackRect, AttackButton, new GUIStyle()))
                {
                    Fighters[0].DoAttack();
                }
            if (SecAttackButton != null)
                if (GUI.Button(secAttackRect, SecAttackButton, new GUIStyle()))
                {
                    Fighters[0].DoSecondAttack();
                }
            if (BlockButton != null)
                if (GUI.Button(blockRect, BlockButton, new GUIStyle()))
                {
                    Fighters[0].DoBlock();
                }
            if (MagicButton != null)
                if (GUI.Button(magicRect, MagicButton, new GUIStyle()))
                {
                    Fighters[0].DoMagic();
                }

            // When Fighters[0].Rotated is set, the forward and backward buttons call the opposite
            // moves.
            if (Fighters[0].Movable)
            {
                if (RepeatButton(forwardRect, ForwardButton))
                {
                    if (Fighters[0].Rotated)
                        Fighters[0].MoveBackward();
                    else
                        Fighters[0].MoveForward();
                }
                if (RepeatButton(backwardRect, BackwardButton))
                {
                    if (Fighters[0].Rotated)
                        Fighters[0].MoveForward();
                    else
                        Fighters[0].MoveBackward();
                }
                if (JumpButton != null)
                    if (GUI.Button(jumpRect, JumpButton, new GUIStyle()))
                    {
                        Fighters[0].DoJump();
                    }
            }
        }
    }

    /// <summary>
    /// True every frame the button is held, by mouse through GUI.RepeatButton or by any touch
    /// inside the rect. Touch y counts from the bottom and GUI y from the top, so y is flipped.
    /// With height 720, y 620 and height 90, touches with y from 10 to 100 hit.
    /// </summary>
    private bool RepeatButton(Rect rect, Texture2D texture)
    {
        if (GUI.RepeatButton(rect, texture, new GUIStyle()))
            return true;
        foreach(var t in Input.touches)
        {
            if (t.position.x >= rect.x && t.position.x <= (rect.x + rect.width))
            {
                if (t.position.y >= (Screen.height - rect.y - rect.height) && t.position.y <= (Screen.height - rect.y))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null for a fighter in neither slot.
    /// </summary>
    public Fighter GetEnemy(Fighter fighter)
    {
        if (fighter == Fighters[0])
            return Fighters[1];
        if (fighter == Fighters[1])
            return Fighters[0];
        return null;
    }

    void DrawHealth()
    {
        // A fraction from 0 to 1; health of zero or less draws as empty, and 50 of 100 gives 0.5.
        float p1 = Fighters[0].Health > 0 ? (float)Fighters[0].Health / Fighters[0].MaxHealth : 0;
        float p2 = Fighters[1].Health > 0 ? (float)Fighters[1].Health / Fighters[1].MaxHealth : 0;

        realLeftHealthRect.width = leftHealthRect.width * p1;
        realRightHealthRect.width = rightHealthRect.width * p2;
        // Keeps the right fill at the bar's outer end. With width 360 and p2 0.25, the fill is 90
        // wide and shifted by 270.
        realRightHealthRect.x = rightHealthRect.x + rightHealthRect.width * (1 - p2);

        GUI.DrawTexture(leftHealthRect, HealthBackground);
        GUI.DrawTexture(rightHealthRect, HealthBackground);
        GUI.DrawTexture(realLeftHealthRect, HealthTexture);
        GUI.DrawTexture(realRightHealthRect, HealthTexture);
    }

    /// <summary>
    /// Shows whole seconds left: 90 - 12.6 = 77.4 shows 77.
    /// </summary>
    void DrawTimer()
    {
        GUI.Label(timerRect, Mathf.RoundToInt(RoundTime - roundTimer).ToString(), timerStyle);
    }

    void DrawWins()
    {
        // At most two icons per side. The second is 5 pixels outward: rightward for Wins, leftward
        // for Looses.
        if (Wins > 0)
        {
            GUI.DrawTexture(leftWinRect, WinIcon);
            if (Wins > 1)
                GUI.DrawTexture(new Rect(leftWinRect.x + leftWinRect.width + 5, leftWinRect.y, leftWinRect.width, leftWinRect.height), WinIcon);
        }
        if (Looses > 0)
        {
            GUI.DrawTexture(rightWinRect, WinIcon);
            if (Looses > 1)
                GUI.DrawTexture(new Rect(rightWinRect.x - rightWinRect.width - 5, rightWinRect.y, rightWinRect.width, rightWinRect.height), WinIcon);
        }
    }

    /// <summary>
    /// Only z is checked, inclusive: with MaxZ 5, z 5 passes and 5.01 fails.
    /// </summary>
    public bool CanMove(Vector3 newPosition)
    {
        if (newPosition.z > MaxZ)
            return false;
        if (newPosition.z < MinZ)
            return false;
        return true;
    }

    /// <summary>
    /// Calls Rotate on the CameraNewRotator of this same GameObject.
    /// </summary>
    public void AttackEffect()
    {
        GetComponent<CameraNewRotator>().Rotate();
    }
}
