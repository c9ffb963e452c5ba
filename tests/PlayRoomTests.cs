// The player character in scene 2 as the player program builds it: HUD, input,
// movement, hurt and stomp, defeat and respawn, item modifiers, and the rules
// they rest on (jump conditions, hurt directions, damage modes, climb stamina, dash flags, respawn).
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Player;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.LowLevel;
using UnityEngine.UI;
using Xunit;
using static SolratroAdventure.CharacterStates;

namespace Tests
{
    public class PlayRoomTests : GameTest
    {
        /// <summary>
        /// Read through GetComponent on every access rather than cached, so after the scene reload
        /// in the defeat test it reaches the component of the new character object.
        /// </summary>
        private static SolratroCharacter Hero => PlayRoom.Character.GetComponent<SolratroCharacter>();

        private static Rigidbody2D Body => PlayRoom.Character.GetComponent<Rigidbody2D>();

        private static Vector3 At => PlayRoom.Character.transform.position;

        /// <summary>
        /// Resolves "Canvas/Information_UI_Canvas/&lt;name&gt;". GameObject.Find and Transform.Find
        /// return null when nothing matches, so a wrong name fails here with a
        /// NullReferenceException rather than at the assertion.
        /// </summary>
        private static Image Hud(string name) => GameObject.Find("Canvas").transform.Find("Information_UI_Canvas/" + name).GetComponent<Image>();

        /// <summary>
        /// Hold presses the key for the given number of frames and lets it go. Down and Up below
        /// leave the key in that state until changed, so each Down needs a matching Up or later
        /// steps still see it held.
        /// </summary>
        private static void Hold(KeyCode key, int frames) => Commands.Hold(key, frames);

        private static void Down(KeyCode key) => Input.SetKey(key, true);

        private static void Up(KeyCode key) => Input.SetKey(key, false);

        /// <summary>Scene 2 with the character settled on the floor at x 0.</summary>
        private void Room()
        {
            Start(2);
            // Ten frames let the character come to rest; the tests then treat y 1.2 as the floor
            // height (see the run and drop-through checks).
            Frames(10);
        }

        /// <summary>Puts the character at a point, still, and lets the frame loop run.</summary>
        private static void Place(float x, float y, int frames = 2)
        {
            // Position is written directly and velocity cleared, so a placement carries no motion
            // from earlier steps. Callers pass frames 0 to set their own velocity before any
            // physics step, or 1 to read ray flags on the first frame.
            PlayRoom.Character.transform.position = new Vector3(x, y, 0f);
            Body.velocity = Vector2.zero;
            Frames(frames);
        }

        /// <summary>Highest y the character reaches within the frames.</summary>
        private static float Apex(int frames)
        {
            // Starts from the current height, so with frames 0 the result is the starting y.
            // Height is sampled once per frame, so the peak is only as exact as frame granularity.
            float top = At.y;
            for (int i = 0; i < frames; i++)
            {
                Frames(1);
                top = Mathf.Max(top, At.y);
            }
            return top;
        }

        [Fact]
        public void TheCharacterStandsRunsWithTheBoundKeysAndTheHudFollows()
        {
            Room();
            // Start health is 6, and the bar shows 0.6. Health 1 shows 0.1 below and health 5
            // shows 0.5 later, so the fill is HealthPoint / 10.
            Assert.True(Hero.Ground);
            Assert.Equal(MovementStates.Idle, Hero.MovementState);
            Assert.Equal(0.6f, Hud("Mode1/HP_Bar").fillAmount, 3);
            Assert.Equal("Solratro_Head_Idle", Hud("UIBasic/HeadImage").sprite.name);
            Assert.Same(PlayRoom.Character, Singleton<PlayerManager>.Instance.Player1);

            // Thirty frames of D carry the character from x 0 to about 3 while y stays on the 1.2
            // floor.
            Hold(KeyCode.D, 30);
            Assert.Equal(MovementStates.Running, Hero.MovementState);
            Assert.Equal("Solratro_Head_Run", Hud("UIBasic/HeadImage").sprite.name);
            Assert.InRange(At.x, 2.8f, 3.2f);
            Assert.Equal(1.2f, At.y, 2);
        }

        [Fact]
        public void HudShowsHealthMaxHealthStateWeaponDurabilityAndDemoCounters()
        {
            Room();
            // Both fields are written directly, so the HP bar is refreshed by hand before it is
            // read.
            Hero.HealthPoint = 1;
            Hero.MaxHealthPoint = 8;
            Object.FindObjectOfType<UI_Mode1Script>().RefreshShowHPBar();
            // A 5-frame jump press puts the character in the air, which the Jump head sprite below
            // confirms.
            Hold(KeyCode.K, 5);
            Assert.Equal(0.1f, Hud("Mode1/HP_Bar").fillAmount, 3);
            // The background follows MaxHealthPoint the same way the bar follows health: 8 / 10 =
            // 0.8.
            Assert.Equal(0.8f, Hud("Mode1/HP_Background").fillAmount, 3);
            Assert.Equal(100f, GameObject.Find("HP_BorderRight").transform.localPosition.x, 2);
            Assert.True(GameObject.Find("HealthImage").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PoundingHeart3"));
            Assert.Equal("Solratro_Head_Jump", Hud("UIBasic/HeadImage").sprite.name);

            Assert.Equal("Weapon_Baguette", Hud("WeaponGroup/MainWeapon/Image").sprite.name);
            // Durability 25 of 100 is drawn as the three digits 0, 2, 5 plus a percent sign, and
            // the bar fill is 25 / 100 = 0.25.
            Singleton<UI_WeaponGroupScript>.Instance.MainWeaponDurabilityChanged(25, 100);
            Assert.Equal(new[] { "UI_NumberRed_0", "UI_NumberRed_2", "UI_NumberRed_5", "UI_NumberRed_Percent" },
                new[] { 0, 1, 2, 3 }.Select(i => Hud("WeaponGroup/MainWeapon/Number" + i).sprite.name));
            Assert.Equal(0.25f, Hud("WeaponGroup/MainWeapon/Bar").fillAmount, 3);

            Singleton<UI_TestDemo1Script>.Instance.UIFunction("D_004");
            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_008", null);
            // One frame passes so the objects changed by the two calls are in their new state
            // before they are looked up.
            Frames(1);
            Assert.NotNull(GameObject.Find("Key3"));
            Assert.Null(GameObject.Find("Key2"));
            Assert.Equal("001/600", GameObject.Find("Coin").GetComponent<TMPro.TMP_Text>().text);
        }

        [Fact]
        public void BoundKeysAndAPadDriveTheActionsAndTheIconSwitchFollowsTheLastDevice()
        {
            Room();
            InputKeyGamePadCheck check = Singleton<InputKeyGamePadCheck>.Instance;
            Transform tea = GameObject.Find("Tea1").transform;
            SpriteRenderer useIcon = tea.Find("KeyIcon").GetComponent<SpriteRenderer>();
            // Standing at the tea shows its use-key icon, which starts in the keyboard form.
            Place(tea.position.x, 1.2f);
            Assert.Equal("Key_F", useIcon.sprite.name);

            Gamepad.Plug<DualShockGamepad>();
            // Three frames of the South button make the character jump. They also switch the
            // device check to pad mode, PS layout, and the icon to its pad sprite.
            Commands.Press(GamepadButton.South, 3, System.IO.TextWriter.Null);
            Assert.True(Body.velocity.y > 0f);
            Assert.True(check.UseGamePad);
            Assert.Equal(LastInputModeKeyOrPad.Pad, check.lastInputModeKeyOrPad);
            Assert.Equal(GamePadMode.PS, check.gamePadMode);
            Assert.Equal("Pad_Use", useIcon.sprite.name);
            // Sixty frames let the jump land before the stick is used.
            Frames(60);

            // The left stick walks, away from the tea.
            Commands.Run("pad stick 1 0", System.IO.TextWriter.Null);
            Frames(20);
            // The stick is set back to neutral, or the walk would go on through the following
            // steps.
            Commands.Run("pad stick 0 0", System.IO.TextWriter.Null);
            Assert.True(At.x > tea.position.x + 1.5f);

            // A keyboard jump switches the last-used device back, and the icon returns to Key_F.
            Hold(KeyCode.Space, 3);
            Assert.True(Body.velocity.y > 0f);
            Assert.True(check.UseKey);
            Assert.Equal("Key_F", useIcon.sprite.name);
        }

        [Fact]
        public void TheStickEdgesKeepToTheirOwnDirectionAndTheStickUpEntersTheTransferPoint()
        {
            Room();
            SolratroInput input = Singleton<SolratroInput>.Instance;
            // A pad is plugged so that stick moves reach SolratroInput.
            Commands.Plug("xbox", System.IO.TextWriter.Null);
            Commands.Stick(Vector2.down, System.IO.TextWriter.Null);
            Frames(1);
            // Pushing the stick down reports a Down press on that frame and no Up release.
            Assert.True(input.DownKeyDown());
            Assert.False(input.UpKeyUp());
            Commands.Stick(Vector2.zero, System.IO.TextWriter.Null);
            Frames(1);
            // Going from neutral to up must not report a Down release, so each stick edge belongs
            // to its own direction.
            Commands.Stick(Vector2.up, System.IO.TextWriter.Null);
            Frames(1);
            Assert.False(input.DownKeyUp());
            Commands.Stick(Vector2.zero, System.IO.TextWriter.Null);
            Frames(2);

            Singleton<ItemActionGroupSystem>.Instance.ItemFunction("D_002", Hero);
            Use("TestDemo1Door");
            // Three frames at the transfer point settle the character before the stick is pushed
            // up.
            Place(GameObject.Find("TransferPoint").transform.position.x, 1.2f, 3);
            Commands.Stick(Vector2.up, System.IO.TextWriter.Null);
            Frames(1);
            // A single frame of stick-up disables the character's controller.
            Assert.False(PlayRoom.Character.GetComponent<SolratroAdventure.CharacterController>().ControllerEnable);
        }

        [Fact]
        public void JumpIsLowerOnAShortPressAndTheDoubleJumpIsSpentUntilLanding()
        {
            Room();
            float ground = At.y;
            // A 2-frame tap rises 0.5 to 1.5 units within 40 frames. A 30-frame hold, after
            // landing, rises 3 to 4 units.
            Hold(KeyCode.K, 2);
            float shortJump = Apex(40) - ground;
            Frames(30);
            Hold(KeyCode.K, 30);
            float longJump = Apex(30) - ground;
            Assert.InRange(shortJump, 0.5f, 1.5f);
            Assert.InRange(longJump, 3f, 4f);
            Frames(60);

            // Ten frames of K leave the ground, two frames release it, and a fresh press in the
            // air starts the double jump. K stays down while Apex samples the height.
            Hold(KeyCode.K, 10);
            Frames(2);
            Down(KeyCode.K);
            Frames(1);
            Assert.True(Hero.DoubleJump);
            float doubleJump = Apex(40) - ground;
            Up(KeyCode.K);
            // The double jump must climb more than 1 unit above the long jump's height.
            Assert.True(doubleJump > longJump + 1f);
            // A third press after the double jump gives no lift: after 10 frames the body is
            // falling or still.
            Hold(KeyCode.K, 10);
            Assert.True(Body.velocity.y <= 0f);
            Frames(60);
            // Landing clears the DoubleJump flag, which re-arms it for the next jump.
            Assert.True(Hero.Ground);
            Assert.False(Hero.DoubleJump);

            // Without the double-jump mode a press in the air does nothing.
            Hero.DoubleJumpMode = false;
            Hold(KeyCode.K, 10);
            Frames(2);
            // Vertical speed is read while still rising. A press in the air with the mode off must
            // not stop it from dropping.
            float rising = Body.velocity.y;
            Hold(KeyCode.K, 2);
            Assert.True(Body.velocity.y < rising);
            Assert.False(Hero.DoubleJump);
        }

        [Fact]
        public void EachActionRunsOnceWithTheCharacterLookedUpByTheControllerAndAfterTheYKey()
        {
            // No Room call here: the controller is reset before the character settles.
            Start(2);
            // Unassigned in the inspector, the character is looked up on enable and again at Start.
            var controller = PlayRoom.Character.GetComponent<SolratroAdventure.CharacterController>();
            // Clears the private "character" field. The disable and enable pair that follows runs
            // the controller's disable and enable handlers.
            Scenes.Set(controller, "character", null);
            controller.enabled = false;
            controller.enabled = true;
            Frames(10);
            // Uses the mop item so that a weapon is held.
            Use("MopItem");
            Frames(2);

            // Dropping a weapon takes Use held for 1 s.
            Hold(KeyCode.F, 45);
            Assert.Equal("Mop", Hero.WeaponName);
            Press(KeyCode.Y);
            Hold(KeyCode.F, 45);
            Assert.Equal("Mop", Hero.WeaponName);
        }

        [Fact]
        public void CrouchCrouchWalkDashWithDustAndDropThroughThePlatform()
        {
            Room();
            // Five frames of S crouch the character. The hurt box offset moves from -0.3 standing
            // to -0.7.
            Hold(KeyCode.S, 5);
            Assert.Equal(MovementStates.Crouching, Hero.MovementState);
            Assert.Equal(-0.7f, Hero.hurtCollider2Ds[0].offset.y, 3);
            Down(KeyCode.S);
            // With S kept down, ten frames of D give the crouch walk at 3 units per second.
            Hold(KeyCode.D, 10);
            Assert.Equal(MovementStates.CrouchMove, Hero.MovementState);
            Assert.Equal(3f, Body.velocity.x, 2);
            Up(KeyCode.S);
            Frames(2);
            Assert.Equal(-0.3f, Hero.hurtCollider2Ds[0].offset.y, 3);

            Down(KeyCode.D);
            Frames(5);
            // With D held, five frames of L dash at 12 units per second and spawn a dust object.
            Hold(KeyCode.L, 5);
            Assert.Equal(MovementStates.Dashing, Hero.MovementState);
            Assert.Equal(12f, Body.velocity.x, 2);
            GameObject dust = GameObject.Find("DashDust(Clone)");
            Assert.NotNull(dust);
            // ReleaseObj deactivates the dust object rather than destroying it, so the same
            // reference can still read activeSelf.
            Commands.SendEvent("DashDust(Clone)", "ReleaseObj", System.IO.TextWriter.Null);
            Assert.False(dust.activeSelf);
            Up(KeyCode.D);
            Frames(2);

            float platform = PlayRoom.RoomLeft + 10f;
            // Dropped from y 4.5 at RoomLeft + 10, forty frames settle the character on the
            // platform top at 3.8.
            Place(platform, 4.5f, 40);
            Assert.Equal(3.8f, At.y, 2);
            Assert.True(Hero.Ground);
            // With S held, a jump tap falls through the platform to the floor at 1.2 instead of
            // jumping.
            Down(KeyCode.S);
            Frames(3);
            Hold(KeyCode.K, 2);
            Up(KeyCode.S);
            Frames(40);
            Assert.Equal(1.2f, At.y, 2);
        }

        [Fact]
        public void DashStartsOnlyWhenRunningOnTheGroundAndAReleaseInTheAirEndsItOnLanding()
        {
            Room();
            // L alone, from standing, does not start sprinting.
            Hold(KeyCode.L, 3);
            Assert.False(Hero.Sprinting);

            Down(KeyCode.L);
            // With L kept down, a 10-frame jump sets Sprinting.
            Hold(KeyCode.K, 10);
            Assert.True(Hero.Sprinting);
            // Releasing L in the air keeps Sprinting. Landing clears it.
            Up(KeyCode.L);
            Frames(2);
            Assert.False(Hero.Ground);
            Assert.True(Hero.Sprinting);
            Frames(60);
            Assert.True(Hero.Ground);
            Assert.False(Hero.Sprinting);
        }

        [Fact]
        public void ClimbHoldsUntilStaminaRunsOutThenSlidesAndLandingRefillsIt()
        {
            Room();
            float wall = PlayRoom.RoomLeft + 2f;
            // The wall is at RoomLeft + 2. The character starts 1 unit to its left, in the air at
            // y 6.
            Place(wall - 1f, 6f, 1);
            Down(KeyCode.D);
            // Two frames of D into the wall give ClimbPre, and 25 more give Climbing.
            Frames(2);
            Assert.Equal(MovementStates.ClimbPre, Hero.MovementState);
            Assert.True(Hero.Climbing);
            Frames(25);
            Assert.Equal(MovementStates.Climbing, Hero.MovementState);
            float y = At.y;
            // Stamina is read from the private field holdingPowerCount.
            float stamina = Field<float>(Hero, "holdingPowerCount");
            Frames(30);
            Assert.Equal(y, At.y, 3);
            // While clinging, y stays put and 30 frames take 0.05 × 25 = 1.25 off the stamina.
            Assert.Equal(stamina - 0.05f * 25, Field<float>(Hero, "holdingPowerCount"), 2);
            // Waits, capped at 60 frames, for the state to leave Climbing. Stamina then sits
            // between -0.1 and 0.
            for (int i = 0; i < 60 && Hero.MovementState == MovementStates.Climbing; i++)
            {
                Frames(1);
            }
            Assert.InRange(Field<float>(Hero, "holdingPowerCount"), -0.1f, 0f);
            Frames(10);
            Assert.Equal(MovementStates.ClimbingDrop, Hero.MovementState);
            // Once the stamina is spent the character slides down at a fixed -3.
            Assert.Equal(-3f, Body.velocity.y, 2);
            Frames(60);
            Up(KeyCode.D);
            Frames(2);
            Assert.True(Hero.Ground);
            // Back on the ground, the stamina is refilled to 4.
            Assert.Equal(4f, Field<float>(Hero, "holdingPowerCount"));
        }

        [Fact]
        public void AirWallJumpPushesOffTheWallAndTheSlopeIsWalkedAlongItsLine()
        {
            Room();
            float wall = PlayRoom.RoomLeft + 2f;
            // Placed 0.7 left of the wall in the air, one frame is enough to flag a wall jump on
            // the right.
            Place(wall - 0.7f, 6f, 1);
            Assert.True(Hero.RightAirWallJump);
            Hold(KeyCode.K, 3);
            // The jump pushes away from the wall, to the left, and upward faster than 10.
            // localScale.x stays positive.
            Assert.True(At.x < wall - 0.9f);
            Assert.True(Body.velocity.y > 10f);
            Assert.True(PlayRoom.Character.transform.localScale.x > 0f);

            Place(PlayRoom.RoomLeft + 14f, 1.2f);
            // Walking right from RoomLeft + 14 reaches the slope. Velocity rises along its line
            // and y climbs to between 1.5 and 2.2.
            Hold(KeyCode.D, 20);
            Assert.True(Hero.Slope);
            Assert.True(Body.velocity.y > 1f);
            Assert.InRange(At.y, 1.5f, 2.2f);
            Frames(20);
            // Once grounded again, y holds for 30 frames.
            Assert.True(Hero.Ground);
            float y = At.y;
            Frames(30);
            Assert.Equal(y, At.y, 3);
        }

        [Fact]
        public void WallHeadAndGroundRaysStartAtTheEdgesOfAnOffsetColliderOnEitherFacing()
        {
            Room();
            // The body's box sits 1 behind the character: facing right it spans x - 1.5 to x - 0.5.
            PlayRoom.Character.GetComponent<BoxCollider2D>().offset = new Vector2(-1f, 0f);
            float wall = PlayRoom.RoomLeft + 2f;
            // At wall + 2.05 the box spans wall + 0.55 to wall + 1.55. Rays cast from its left
            // edge reach the wall, setting all three left-side flags.
            Place(wall + 2.05f, 6f, 1);
            Assert.True(Hero.LeftCollider && Hero.LeftClimb && Hero.LeftAirWallJump);
            // At wall + 0.5 and y 1.5 the box lies left of the wall, and the head ray reports a
            // hit.
            Place(wall + 0.5f, 1.5f, 1);
            Assert.True(Hero.JumpUpColliderCollider);

            // Facing left it spans x + 0.5 to x + 1.5.
            Hold(KeyCode.A, 1);
            // At wall - 2.05 the box spans wall - 1.55 to wall - 0.55, and the right-side rays
            // reach the wall.
            Place(wall - 2.05f, 6f, 1);
            Assert.True(Hero.RightCollider && Hero.RightClimb && Hero.RightAirWallJump);
            // At the platform's top height, the box sits 0.5 to 1.5 to the right of x. The ground
            // rays cast from that box must not report ground here.
            Place(PlayRoom.RoomLeft + 12.5f, 3.8f, 1);
            Assert.False(Hero.Ground);
        }

        [Theory]
        [InlineData(0.5f, 1f, false, MovementStates.Hurt_Back, 3f)]
        [InlineData(0.5f, -1f, false, MovementStates.Hurt, 3f)]
        [InlineData(-0.5f, 1f, false, MovementStates.Hurt, -3f)]
        [InlineData(-0.5f, -1f, false, MovementStates.Hurt_Back, -3f)]
        [InlineData(0.5f, 1f, true, MovementStates.Hurt_Duck_Back, 0f)]
        [InlineData(-0.5f, -1f, true, MovementStates.Hurt_Duck_Back, 0f)]
        public void TheHurtStateAndKnockbackFollowTheAttackersSideTheFacingAndTheCrouch(float fromSpikes, float facing, bool crouch, MovementStates state, float knockback)
        {
            Room();
            GameObject spikes = GameObject.Find("Spikes");
            // Placed 3 units further left than the hit point, so turning to face the wanted way
            // happens away from the spikes.
            Place(spikes.transform.position.x + fromSpikes - 3f, 1.2f);
            if (crouch)
            {
                Down(KeyCode.S);
            }
            Hold(facing > 0f ? KeyCode.D : KeyCode.A, 1);
            Frames(2);
            // Moved straight to the hit point, so facing and crouch are already set when the
            // spikes touch.
            PlayRoom.Character.transform.position = new Vector3(spikes.transform.position.x + fromSpikes, 1.2f, 0f);
            Frames(1);
            Assert.Equal(state, Hero.MovementState);
            Assert.Equal(knockback, Body.velocity.x, 2);
            // S is released even when unused, so no held key carries into later steps.
            Up(KeyCode.S);
        }

        [Fact]
        public void SpikesHurtByTheDamageRuleWithHitStopStrikeEffectFlashAndTheHurtBoxComesBack()
        {
            Room();
            // With DefendPoint 0 the spikes take 1 health: 6 to 5, and the bar shows 5 / 10 = 0.5.
            Hero.DefendPoint = 0;
            float spikes = GameObject.Find("Spikes").transform.position.x;
            Place(spikes - 3f, 1.2f);
            Hold(KeyCode.D, 1);
            PlayRoom.Character.transform.position = new Vector3(spikes - 0.6f, 1.2f, 0f);
            Frames(1);
            Assert.Equal(5, Hero.HealthPoint);
            Assert.Equal(0.5f, Hud("Mode1/HP_Bar").fillAmount, 3);
            Assert.True(Hero.Hurting);
            Assert.False(Hero.hurtCollider2Ds[0].enabled);
            // The hit sets timeScale to 0.001, and it is back at 1 ten frames later.
            Assert.Equal(0.001f, Time.timeScale, 4);
            GameObject strike = GameObject.Find("StrikeFX(Clone)");
            Assert.NotNull(strike);
            Assert.Equal("StrikeFX1", strike.GetComponent<Animator>().runtimeAnimatorController.name);
            Frames(10);
            Assert.Equal(1f, Time.timeScale);
            // Like the dust, the strike effect is deactivated by ReleaseObj, not destroyed.
            Commands.SendEvent("StrikeFX(Clone)", "ReleaseObj", System.IO.TextWriter.Null);
            Assert.False(strike.activeSelf);

            // Twenty frames later the hurt state is over, but invincibility keeps the hurt box off
            // and the isHurt animation flag set.
            Frames(20);
            Assert.False(Hero.Hurting);
            Assert.True(Hero.Invincible);
            Assert.True(GameObject.Find("CharacterAnim").GetComponent<Animator>().GetBool("isHurt"));
            Assert.False(Hero.hurtCollider2Ds[0].enabled);
            // Moved 4 units clear of the spikes. After 60 frames invincibility ends, the hurt box
            // is on again and isHurt is cleared.
            PlayRoom.Character.transform.position = new Vector3(spikes - 4f, 1.2f, 0f);
            Frames(60);
            Assert.False(Hero.Invincible);
            Assert.True(Hero.hurtCollider2Ds[0].enabled);
            Assert.False(GameObject.Find("CharacterAnim").GetComponent<Animator>().GetBool("isHurt"));
        }

        [Fact]
        public void AHurtCancelledEarlyEndsOnceAndTheNextHurtKeepsItsInvincibility()
        {
            Room();
            float spikes = GameObject.Find("Spikes").transform.position.x;
            Place(spikes - 0.6f, 1.2f, 1);
            Assert.True(Hero.Hurting);
            // The flag is set by hand before the hurt is cancelled early.
            Hero.JumpUpColliderCollider = true;
            Hero.CancelHurtState();
            Assert.False(Hero.Hurting);
            // Seventy frames away from the spikes let any invincibility from the first hit run
            // out.
            Place(spikes - 4f, 1.2f, 70);
            Assert.False(Hero.Invincible);
            Place(spikes - 0.6f, 1.2f, 1);
            // On the second hit, health is read after its first frame. Thirty more frames on the
            // spikes must not lower it, so the new invincibility holds.
            int health = Hero.HealthPoint;
            Frames(30);
            Assert.Equal(health, Hero.HealthPoint);
        }

        [Fact]
        public void StompingFromAboveDamagesTheEnemyAndBouncesButNotFromBelowItsTop()
        {
            Room();
            Character dummy = PlayRoom.Dummy.GetComponent<Character>();
            Vector3 at = PlayRoom.Dummy.transform.position;
            // Zero frames, so the downward velocity of 3 set next is in place before any physics
            // step.
            Place(at.x, at.y + 3f, 0);
            Body.velocity = new Vector2(0f, -3f);
            // Waits up to 15 frames for the stomp to register, stopping as soon as the dummy's
            // health leaves 200.
            for (int i = 0; i < 15 && dummy.HealthPoint == 200; i++)
            {
                Frames(1);
            }
            // A stomp takes 1 health (200 to 199) and bounces the character up at 6.
            Assert.Equal(199, dummy.HealthPoint);
            Assert.Equal(6f, Body.velocity.y, 1);
            // Sixty frames away from the dummy give it time to recover before the second drop.
            Place(at.x + 10f, 1.2f, 60);

            // A hurt box raised by its offset: the stomp box meets it from below its top.
            Collider2D hurt = dummy.hurtCollider2Ds[0];
            // Raising the hurt box 1.5 puts its top above the start height of 1.4, so the stomp
            // box meets it from below.
            hurt.offset = new Vector2(0f, 1.5f);
            Place(at.x, at.y + 1.4f, 0);
            Body.velocity = new Vector2(0f, -3f);
            Frames(3);
            // From below the top there is no damage, and the character keeps falling.
            Assert.Equal(199, dummy.HealthPoint);
            Assert.True(Body.velocity.y < 0f);
        }

        [Theory]
        [InlineData(DamageCountMode.Simple, 10)]
        [InlineData(DamageCountMode.Precision, 22)]
        public void DamageModesAndItemBonusesOnTheEnemy(DamageCountMode mode, int damage)
        {
            Room();
            Character dummy = PlayRoom.Dummy.GetComponent<Character>();
            dummy.damageCountMode = mode;
            Collider2D hitBox = Hero.MainWeapon.transform.Find("HitBox").GetComponent<Collider2D>();
            // OnTriggerEnter2D is called directly with the weapon's hit box, with no physics
            // contact involved.
            Engine.CallMessage(dummy.hurtCollider2Ds[0].GetComponent<CharacterHurtScript>(), "OnTriggerEnter2D", hitBox);
            Assert.Equal(200 - damage, dummy.HealthPoint);
        }

        [Fact]
        public void ItemsOnTheCharacterRegisterAddTheirBonusesAndLeaveTheirLists()
        {
            Room();
            CharacterItemManager items = Hero.characterItemManager;
            var testItem = PlayRoom.Character.GetComponent<Item_TestItem>();
            var tea = PlayRoom.Character.GetComponent<Item_DemoHoneyPomeloIcedTea>();
            // Both components carry ID 1, but only the tea starts in normalItem.
            Assert.Equal(new[] { 1, 1 }, new[] { testItem.ID, tea.ID });
            Assert.Equal(new BaseItem[] { tea }, items.normalItem);
            PlayRoom.Character.SendMessage("TestAddItem");
            // After TestAddItem, the addition bonus on 10 damage is 4.
            Assert.Equal(4, items.AttackAdditionDamageCount(10));

            var times = PlayRoom.Character.AddComponent<BaseItem>();
            times.itemSort = ItemSort.Attack;
            times.itemType = ItemType.Multiplication;
            times.itemScriptableObject = ScriptableObject.CreateInstance<ItemScriptableObject>();
            times.itemScriptableObject.multiplicationAttackValue = 0.5f;
            // A multiplication item of 0.5 registers, and the call returns 1. The multiplication
            // bonus on 10 is 10 × 0.5 = 5.
            Assert.Equal(1, items.SetItemList(times));
            Assert.Equal(5, items.AttackMultiplicationDamageCount(10));

            // One removal of the test item drops the addition bonus from 4 to 2.
            items.RemoveItemList(testItem);
            Assert.Equal(2, items.AttackAdditionDamageCount(10));
            // A second removal of the same item, plus removal of the multiplier, brings both sums
            // on 10 to 0.
            items.RemoveItemList(testItem);
            items.RemoveItemList(times);
            Assert.Equal(0, items.AttackAdditionDamageCount(10) + items.AttackMultiplicationDamageCount(10));
        }

        [Fact]
        public void AtZeroHealthTheCharacterIsDefeatedAndTheSceneReloadsThreeSecondsLater()
        {
            Room();
            Hero.HealthPoint = 1;
            float spikes = GameObject.Find("Spikes").transform.position.x;
            // At health 1 a spike hit is fatal. Twenty frames bring the Defeat state, Life false,
            // the camera disabled and the Defeat head sprite.
            Place(spikes - 0.6f, 1.2f, 20);
            // The defeated object is kept so its destruction can be checked after the reload.
            GameObject defeated = PlayRoom.Character;
            Assert.Equal(MovementStates.Defeat, Hero.MovementState);
            Assert.False(Hero.Life);
            Assert.False(Object.FindObjectOfType<ProCamera2D>().enabled);
            Assert.Equal("Solratro_Head_Defeat", Hud("UIBasic/HeadImage").sprite.name);
            Frames(150);
            // Within 150 frames the body falls below the floor at 1.2.
            Assert.True(At.y < 1f);
            Frames(40);
            // Compared with == rather than Assert.Null. Unity's overloaded equality reports a
            // destroyed object as null, while the C# reference itself is still set.
            Assert.True(defeated == null);
            // Hero and At now read the new character, which starts with health 6 at (0, 1.2).
            Assert.Equal(6, Hero.HealthPoint);
            Assert.Equal(new Vector3(0f, 1.2f, 0f), At);
        }

        [Theory]
        [InlineData(12.5f, 12.5f)]
        [InlineData(0f, 0f)]
        public void AfterACheckpointTheCharacterAppearsAtTheSavedPosition(float savedX, float x)
        {
            // Saved before Start, so the scene reads the values when it loads.
            PlayerPrefs.SetFloat("SceneRelifePositionX", savedX);
            PlayerPrefs.SetFloat("SceneRelifePositionY", 4f);
            Start(2);
            Frames(1);
            // Saved x 12.5 places the character at (12.5, 4). Saved x 0 is ignored along with the
            // saved y 4, leaving the default (0, 1.2).
            Assert.Equal(new Vector3(x, x == 0f ? 1.2f : 4f, 0f), At);
        }
    }
}
