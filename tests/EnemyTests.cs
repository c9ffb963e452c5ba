// Enemies, thrown props and the enemy room, through scene 2 as the player program builds it.
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Player;
using SolratroAdventure;
using UnityEngine;
using Xunit;
using States = SolratroAdventure.CharacterStates.MovementStates;

namespace Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts its own scene and has its own
    /// log; the room test searches that log for the room's messages.
    /// </summary>
    public class EnemyTests : GameTest
    {
        private readonly List<string> log = new List<string>();

        public EnemyTests()
        {
            Start(2);
            // Output is redirected only after Start returns, so lines written while the scene is
            // being built are not collected.
            Engine.Output = log.Add;
        }

        private static GameObject Hero => PlayRoom.Character;

        private static T Of<T>(GameObject go) => go.GetComponent<T>();

        /// <summary>Runs frames until the condition holds (true) or the frames run out (false).</summary>
        private static bool Until(System.Func<bool> condition, int frames)
        {
            // The condition is checked before each frame, so a condition that already holds runs
            // no frame at all. The last call checks again after the final frame, so a condition
            // that first holds on that frame still gives true. For example, with 3 frames and a
            // condition that turns true after the 2nd frame, frames run for i = 0 and 1, the loop
            // stops at the next check and true is returned.
            for (int i = 0; i < frames && !condition(); i++)
            {
                Frames(1);
            }
            return condition();
        }

        /// <summary>
        /// Only x is moved; y keeps the player's current height, for example mid-jump, and z is
        /// forced to 0.
        /// </summary>
        private static void Put(float x) => Hero.transform.position = new Vector3(x, Hero.transform.position.y, 0f);

        /// <summary>
        /// This is read fresh on every use, so offsets such as BullX - 8f are measured from
        /// wherever the bull stands at that moment, not from where it started.
        /// </summary>
        private static float BullX => PlayRoom.Bull.transform.position.x;

        /// <summary>The player's Baguette (10 a hit) as the player program swings it: Attack, then its clip's hit window.</summary>
        private static void Swing()
        {
            Press(KeyCode.J);
            // The hit window is opened by sending the clip's event directly. The collider is then
            // live for the two frames that follow, and EndSwing closes it again.
            Commands.SendEvent("Baguette", "ActiveAllCollider", System.Console.Out);
            Frames(2);
            EndSwing();
        }

        /// <summary>The hit window closes and the swing ends, as the clip's events say; the hit-stop runs out.</summary>
        private static void EndSwing()
        {
            Commands.SendEvent("Baguette", "CancelAllCollider", System.Console.Out);
            Commands.SendEvent("Baguette", "_A1Recover", System.Console.Out);
            Commands.SendEvent("Baguette", "_A1dRecover", System.Console.Out);
            Frames(6);
        }

        /// <summary>Stands the player (facing right, as it starts) where its swing is centred on x.</summary>
        private static void FaceRightAt(float x) => Put(x - 1f);

        /// <summary>Jumps (Jump held) until the player stands at height y, then swings.</summary>
        private static void JumpAndSwing(float y)
        {
            Input.SetKey(KeyCode.K, true);
            // The result of Until is ignored. If y is not reached within 40 frames, the swing
            // happens at whatever height the jump got to. K stays held through the swing, so the
            // jump is not cut short before the hit.
            Until(() => Hero.transform.position.y >= y, 40);
            Swing();
            Input.SetKey(KeyCode.K, false);
        }

        /// <summary>The player steps up so that the bull turns to it and builds up its charge, guarding its front.</summary>
        private static void BullCharges()
        {
            // The wait of 8 units and 3 frames matches what the zone test below asserts is enough
            // to raise the bull's alert.
            Frames(1);
            Put(BullX - 8f);
            Frames(3);
        }

        [Fact]
        public void ZoneAlertsItsEnemyWidensAndRestoresUnlessAlwaysAlert()
        {
            CoworkerBullCharacterAI ai = Of<CoworkerBullCharacterAI>(PlayRoom.Bull);
            BoxCollider2D zone = GameObject.Find("BullFindZone").GetComponent<BoxCollider2D>();

            // Each move waits 3 frames before checking. That is the time the alert and the zone's
            // width of 60 (or back to 20) are expected to take to follow the player.
            Put(BullX - 8f);
            Frames(3);
            Assert.True(Field<bool>(ai, "_isAlert"));
            Assert.Equal(60f, zone.size.x);

            Put(BullX - 31f);
            Frames(3);
            Assert.False(Field<bool>(ai, "_isAlert"));
            Assert.Equal(20f, zone.size.x);

            // With this field set, the same walk in and back out leaves the alert on and the zone
            // at 60, where the first walk returned it to 20.
            Scenes.Set(ai, "_isForeverAlert", true);
            Put(BullX - 8f);
            Frames(3);
            Put(BullX - 31f);
            Frames(3);
            Assert.True(Field<bool>(ai, "_isAlert"));
            Assert.Equal(60f, zone.size.x);
        }

        [Fact]
        public void OwlSightFiresAfterThePlayerStaysItsTime()
        {
            RayTargetingInspection sight = GameObject.Find("OwlSight").GetComponent<RayTargetingInspection>();
            Frames(1);
            // The trigger must still be false 20 frames after the player is placed under the owl
            // and true by 40 frames, so the required stay falls between those two counts.
            Put(PlayRoom.Owl.transform.position.x);
            Frames(20);
            Assert.False(sight.Trigger);
            Frames(20);
            Assert.True(sight.Trigger);
        }

        [Fact]
        public void BullBuildsUpDashesCarriesThePlayerSkidsAndStops()
        {
            CoworkerBull bull = Of<CoworkerBull>(PlayRoom.Bull);
            float start = BullX - 7f;
            Put(start);
            // Checkpoints counted from this first wait: the build-up comes at 3 frames, the run at
            // 68, the catch at 138, the skid at 193 and idle at 263. Changing any of the bull's
            // timings moves them.
            Frames(3);
            // The x scale is -1 with the player standing 7 units to the bull's left.
            Assert.Equal(-1f, PlayRoom.Bull.transform.localScale.x);
            Assert.Equal(States.Covert_Low, bull.MovementState);
            Assert.True(GameObject.Find("BullCatchArea") != null);

            Frames(65);
            Assert.Equal(States.Running, bull.MovementState);
            Frames(70);
            Assert.Same(Hero, bull.catchObject);
            Assert.Same(PlayRoom.Bull.transform, Hero.transform.parent);
            // The player ends up left of where it was placed, so it was carried along in the
            // bull's dash.
            Assert.True(Hero.transform.position.x < start);

            Frames(55);
            Assert.Equal(States.SkidBack, bull.MovementState);
            Assert.Null(bull.catchObject);
            Assert.Null(Hero.transform.parent);
            Frames(70);
            Assert.Equal(States.Idle, bull.MovementState);
            Assert.Equal(0f, bull.MoveSpeed);
            Assert.False(bull.Attacking);
        }

        [Fact]
        public void BullIsHurtWithItsFlashDropsItsHairOnceAndIsRemovedWhenDefeated()
        {
            CoworkerBull bull = Of<CoworkerBull>(PlayRoom.Bull);
            // Each swing takes 10 from the bull's 40, so the four swings below read 30, 20, 10 and
            // then 0 with Defeat.
            BullCharges();
            // A hit from behind; after a hurt it guards no more until its next charge.
            Put(BullX + 2.4f);
            // The player now stands right of the bull, so it is turned with A before it swings.
            Press(KeyCode.A);
            Swing();
            Assert.Equal(30, bull.HealthPoint);
            Assert.Equal(States.Hurt, bull.MovementState);
            Assert.True(GameObject.Find("BullBody").GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("HurtWhite"));
            Assert.Null(GameObject.Find("BullHair"));

            Frames(70);
            Assert.False(bull.Hurting);
            Swing();
            Assert.Equal(States.Hurt_Hurt, bull.MovementState);
            GameObject hair = GameObject.Find("BullHair");
            // The second hit detaches the hair from the bull. Assert.Null here checks the
            // reference, while hair == null below uses Unity's overloaded equality, which is true
            // once the object is destroyed even though the reference is still held.
            Assert.Null(hair.transform.parent);
            // Out of its sight while the hair falls, then back.
            Put(BullX + 40f);
            Frames(160);
            Assert.True(hair == null);
            Put(BullX + 2.4f);
            Swing();
            Assert.Null(GameObject.Find("BullHair"));

            Swing();
            Assert.Equal(States.Defeat, bull.MovementState);
            Assert.False(bull.Life);
            // Life is already false at this point. The object goes only in the 185 frames after
            // this clip event is sent, and PlayRoom.Bull == null then relies on Unity's
            // destroyed-object equality.
            Commands.SendEvent("BullBody", "Defeat", System.Console.Out);
            Frames(185);
            Assert.True(PlayRoom.Bull == null);
        }

        [Fact]
        public void RammingBullFlashesItsEyesThenStrikesAtShortRange()
        {
            CoworkerBullY bull = Of<CoworkerBullY>(PlayRoom.BullY);
            Put(PlayRoom.BullY.transform.position.x - 3f);
            // At 3 units, the eye light must appear within 3 frames. Sending its AnimatorFinish
            // event starts the strike within 2 frames, faster than 10 units per second to the left
            // toward the player, and idle follows 45 frames later.
            Frames(3);
            GameObject eye = GameObject.Find("BullYEyeLight");
            Assert.NotNull(eye);
            Commands.SendEvent("BullYEyeLight", "AnimatorFinish", System.Console.Out);
            Frames(2);
            Assert.Equal(States.Strike, bull.MovementState);
            Assert.True(bull.Rigidbody.velocity.x < -10f);
            Frames(45);
            Assert.Equal(States.Idle, bull.MovementState);
            Assert.False(bull.Attacking);
        }

        [Theory]
        [InlineData(-1, -15f, States.SkidBack)]
        [InlineData(-1, 15f, States.SkidFront)]
        [InlineData(1, -15f, States.SkidFront)]
        [InlineData(1, 15f, States.SkidBack)]
        public void BullSkidsBackWhenThePlayerIsAheadOfItsDash(int direction, float playerX, States skid)
        {
            CoworkerBull bull = Of<CoworkerBull>(PlayRoom.Bull);
            Frames(1);
            Put(BullX + playerX);
            bull.SetCharacterTarget(Hero);
            // The run is set up by writing the bull's state, speed, facing and private jerking
            // fields directly, without waiting for a charge, so a single frame shows which skid it
            // picks.
            bull.MovementState = States.Running;
            bull.MoveSpeed = 8f * direction;
            PlayRoom.Bull.transform.localScale = new Vector3(direction, 1f, 1f);
            Scenes.Set(bull, "jerkingDirection", direction);
            Scenes.Set(bull, "jerkingKeepTime", 1.99f);
            Frames(1);
            // For example, with direction -1 and the player at -15, the player is ahead in the
            // dash direction and the bull uses SkidBack; a player at +15 is behind it and gives
            // SkidFront.
            Assert.Equal(skid, bull.MovementState);
        }

        [Fact]
        public void CooldownIsTheBaseOneThatAHitDelays()
        {
            CoworkerBullCharacterAI ai = Of<CoworkerBullCharacterAI>(PlayRoom.Bull);
            // The Baguette's hit set to delay the next attack of what it hits (an inspector flag of HitScript).
            GameObject.Find("Baguette").GetComponentInChildren<HitScript>().AttackMode_RecoverAttackFullTime = true;
            // With its cooldown running it turns to the player without charging.
            ai.AttackTimeCount = 1f;
            FaceRightAt(BullX - 1.6f);
            Frames(2);
            Assert.Equal(1.25f, HitWithCountAt(1f), 0.02f);
            Assert.Equal(2.3f, HitWithCountAt(2.3f), 0.02f);

            // The count just after a swing whose hit window opens with the count at the given value.
            float HitWithCountAt(float count)
            {
                Press(KeyCode.J);
                // The count is set after the press and before the hit window opens, so the value
                // the hit sees is the one passed in.
                ai.AttackTimeCount = count;
                Commands.SendEvent("Baguette", "ActiveAllCollider", System.Console.Out);
                Frames(2);
                float after = ai.AttackTimeCount;
                EndSwing();
                return after;
            }
        }

        [Fact]
        public void GuardWaveStaysWithinTheBullsBox()
        {
            BullCharges();
            // A short jump in front of it, clear of its catch: the hit box stands above its top.
            Put(BullX - 3.2f);
            Commands.Hold(KeyCode.K, 4);
            Frames(5);
            Swing();
            // Health stays at 40 because the swing lands on the guarded front; an unguarded swing
            // takes 10, as the hurt test shows.
            Assert.Equal(40, Of<Character>(PlayRoom.Bull).HealthPoint);
            GameObject wave = GameObject.Find("BullGuardWave");
            // The last argument compares to three decimal places.
            Assert.Equal(PlayRoom.Bull.transform.position.y + 1f, wave.transform.position.y, 3);
            Assert.True(wave.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GuardWave"));
        }
    
        [Fact]
        public void OwlFliesThrowsItsBucketOnSightTheBucketIsHitAndBreaksAndTheOwlFallsWhenDefeated()
        {
            CleanerOwl owl = Of<CleanerOwl>(PlayRoom.Owl);
            float x = PlayRoom.Owl.transform.position.x;
            Frames(30);
            // The owl is expected to move more than 0.5 to the left in 30 frames without any input
            // from the player.
            Assert.True(PlayRoom.Owl.transform.position.x < x - 0.5f);

            Put(PlayRoom.Owl.transform.position.x);
            Frames(45);
            GameObject thrown = GameObject.Find("ThrownBucket");
            Assert.True(owl.throw_);
            Assert.Null(thrown.transform.parent);
            Assert.Equal(States.Running_Hurt, owl.MovementState);
            Frames(30);
            Assert.True(thrown.transform.position.y < 3.5f);

            // The bucket is read again here, since it has been falling for 30 frames.
            FaceRightAt(thrown.transform.position.x);
            Swing();
            Assert.Equal(5f, System.Math.Abs(thrown.GetComponent<Rigidbody2D>().velocity.x));
            Assert.True(thrown.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bucket_Hit"));

            // A jump hit on the bucket it carries, under its body.
            FaceRightAt(PlayRoom.Owl.transform.position.x);
            // The owl moves, so its x is read again before each jump. The hit through the carried
            // bucket takes 10, leaving 20, and the two body hits that follow take it to 0 and
            // Defeat.
            JumpAndSwing(3f);
            Assert.Equal(20, owl.HealthPoint);
            Assert.Equal(States.Running_To_Hurt, owl.MovementState);
            Frames(1);
            Assert.Null(GameObject.Find("OwlBucket"));
            Commands.SendEvent("OwlBody", "RecoverHurt", System.Console.Out);
            // The clip event is sent with no frame in between, so Hurting must clear synchronously
            // inside that event.
            Assert.False(owl.Hurting);

            // Two jump hits on its body.
            FaceRightAt(PlayRoom.Owl.transform.position.x);
            JumpAndSwing(4.1f);
            Frames(40);
            FaceRightAt(PlayRoom.Owl.transform.position.x);
            JumpAndSwing(4.1f);
            Assert.Equal(States.Defeat, owl.MovementState);
            float y = PlayRoom.Owl.transform.position.y;
            Frames(20);
            Assert.True(PlayRoom.Owl.transform.position.y < y - 0.5f);
            Commands.SendEvent("OwlBody", "Defeat", System.Console.Out);
            Frames(185);
            Assert.True(PlayRoom.Owl == null);
        }

        /// <summary>Two swings at a pig (20 HP).</summary>
        private static void Defeat(GameObject pig)
        {
            for (int i = 0; i < 2; i++)
            {
                // The pig is re-located before each swing, because the first hit may have moved
                // it.
                FaceRightAt(pig.transform.position.x);
                Swing();
            }
        }

        private static void EnterRoom()
        {
            Frames(1);
            // The player is placed 10 units left of the room's x and given 3 frames. The room test
            // checks that this is enough to raise the walls and the alerts.
            Put(PlayRoom.EnemyRoom.transform.position.x - 10f);
            Frames(3);
        }

        [Fact]
        public void PigWalksUpAttacksOnItsCooldownAndLeapsWhenTold()
        {
            ZombieCoworkerPig pig = Of<ZombieCoworkerPig>(PlayRoom.Pig);
            ZombieCoworkerPigCharacterAI ai = Of<ZombieCoworkerPigCharacterAI>(PlayRoom.Pig);
            EnterRoom();
            Put(PlayRoom.Pig.transform.position.x - 4f);
            Frames(2);
            Assert.Equal(States.Walking, pig.MovementState);
            Assert.True(Until(() => pig.MovementState == States.Attack_A1p, 300));
            // At most 1.5 units apart when the pig first winds up, after walking in from 4 units.
            Assert.True(System.Math.Abs(Hero.transform.position.x - PlayRoom.Pig.transform.position.x) <= 1.5f);

            Commands.SendEvent("PigBody", "AttackP", System.Console.Out);
            Assert.Equal(States.Attack_A1, pig.MovementState);
            Commands.SendEvent("PigBody", "Attack", System.Console.Out);
            Commands.SendEvent("PigBody", "AttackD", System.Console.Out);
            Frames(2);
            Assert.False(pig.Attacking);
            Assert.Equal(States.Idle, pig.MovementState);
            // Until runs all 110 frames and returns false here, then the next call keeps counting.
            // So the next attack must start between 110 and 310 frames after the pig goes idle.
            Assert.False(Until(() => pig.Attacking, 110));
            Assert.True(Until(() => pig.Attacking, 200));
            Assert.Equal(States.Attack_A1p, pig.MovementState);

            Commands.SendEvent("Pig", "JumpTrigger", System.Console.Out);
            Frames(2);
            Assert.Equal(States.Jumping, pig.MovementState);
            Assert.True(pig.TJumping);
            Assert.True(Until(() => !pig.TJumping, 120));
            // Landing within 120 frames must go straight into Attack_A1d, with the pig still
            // attacking and still targeting the player.
            Assert.Equal(States.Attack_A1d, pig.MovementState);
            Assert.True(pig.Attacking);
            Assert.Same(Hero, Field<GameObject>(ai, "_playerTarget"));
        }

        [Fact]
        public void PigGDashesThreeTimesOnOneAttack()
        {
            ZombieCoworkerPigG pig = Of<ZombieCoworkerPigG>(PlayRoom.PigG);
            EnterRoom();
            Put(PlayRoom.PigG.transform.position.x - 1f);
            Frames(3);
            Assert.Equal(States.Attack_A1p, pig.MovementState);
            for (int dash = 0; dash < 3; dash++)
            {
                float x = PlayRoom.PigG.transform.position.x;
                Commands.SendEvent("PigGBody", "AttackP", System.Console.Out);
                Frames(10);
                Assert.Equal(States.Attack_A1, pig.MovementState);
                Assert.True(PlayRoom.PigG.transform.position.x < x - 0.5f);
                Commands.SendEvent("PigGBody", "Attack", System.Console.Out);
                Assert.Equal(0f, pig.attackMoveSpeed);
                Commands.SendEvent("PigGBody", "AttackD", System.Console.Out);
                Assert.Equal(dash < 2 ? States.Attack_A1p_1X : States.Idle, pig.MovementState);
            }
            Assert.False(pig.Attacking);
        }

        /// <summary>
        /// The pool's children are enumerated, and inactive children count as idle spares. For
        /// example, right after the first throw the mug, book and dumbbell pools each have 1 active
        /// child and the durian pool has 0.
        /// </summary>
        private static int Active(string pool) => GameObject.Find(pool).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);

        [Fact]
        public void GoatThrowsMugBookAndDumbbellThenDurianPropsHurtTheDumbbellHitBackFellsItAndAllReturnToTheirPools()
        {
            ZombieCoworkerGoat goat = Of<ZombieCoworkerGoat>(PlayRoom.Goat);
            Frames(1);
            Put(PlayRoom.Goat.transform.position.x - 8f);
            Frames(3);
            Assert.Equal(States.Attack_A1p, goat.MovementState);
            Commands.SendEvent("GoatBody", "ThrowObject", System.Console.Out);
            Assert.Equal(1, Active("Pool: MugCup"));
            Assert.Equal(1, Active("Pool: Book"));
            Assert.Equal(1, Active("Pool: Dumbbells"));
            Assert.Equal(0, Active("Pool: Durian"));
            Commands.SendEvent("GoatBody", "AttackD", System.Console.Out);

            // This waits only until some thrown prop has hurt the player, up to 90 frames.
            Assert.True(Until(() => Of<Character>(Hero).HealthPoint < Of<Character>(Hero).MaxHealthPoint, 90));
            BaseAmmo book = GameObject.Find("Pool: Book").GetComponentInChildren<BaseAmmo>();
            FaceRightAt(book.transform.position.x);
            Swing();
            Assert.True(book.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Drop"));
            // After the Drop animation, the book must be inactive in its pool again within 130
            // frames.
            Assert.True(Until(() => Active("Pool: Book") == 0, 130));

            DumbbellsAmmo dumbbell = GameObject.Find("Pool: Dumbbells").GetComponentInChildren<DumbbellsAmmo>();
            // At arm's length, out of reach of its own hit.
            FaceRightAt(dumbbell.transform.position.x - 0.7f);
            Swing();
            Assert.Equal(AttackTarget.Player, dumbbell.transform.Find("Hit").GetComponent<HitScript>().AttackTarget);
            Assert.Equal(888, dumbbell.baseWeaponScript.BaseDamage);
            Assert.True(dumbbell.GetComponent<Rigidbody2D>().velocity.y > 5f);

            // It rolls back into the goat: 888 fells it.
            Assert.True(Until(() => !goat.Life, 400));
            // The dumbbell's damage of 888 fells the goat; any starting health below 88 ends under
            // -800.
            Assert.True(goat.HealthPoint < -800);

            Commands.SendEvent("GoatBody", "ThrowObject", System.Console.Out);
            Assert.Equal(1, Active("Pool: Durian"));
            // The goat throws again after its defeat. The durian pool now has an active prop, and
            // the book pool still has one child, so the returned book was reused rather than a new
            // one added.
            Assert.Equal(1, GameObject.Find("Pool: Book").transform.childCount);
        }

        [Theory]
        [InlineData("Pool: MugCup")]
        [InlineData("Pool: Book")]
        [InlineData("Pool: Dumbbells")]
        public void APropInPrecisionModeHurtsThroughItsThrowersItems(string pool)
        {
            Character hero = Of<Character>(Hero);
            hero.damageCountMode = DamageCountMode.Precision;
            Frames(1);
            Put(PlayRoom.Goat.transform.position.x - 3f);
            GameObject.Find(pool).GetComponent<BasePool<BaseAmmo>>().Get(-1, Of<Character>(PlayRoom.Goat).characterItemManager, PlayRoom.Goat, Hero);
            // This is set right after Get, before any frame runs, so the prop is already in
            // Precision mode when it can first hit.
            GameObject.Find(pool).GetComponentInChildren<BaseWeaponScript>().damageCountMode = DamageCountMode.Precision;
            // 1, the goat's items' multiplication and addition (none), 1.
            Assert.True(Until(() => hero.HealthPoint < hero.MaxHealthPoint, 180));
            // Until stops on the first frame that health drops, so the loss checked here must be
            // exactly 2 from that one hit.
            Assert.Equal(hero.MaxHealthPoint - 2, hero.HealthPoint);
        }

        [Theory]
        [InlineData(5f, 1f)]
        [InlineData(12f, 1f)]
        [InlineData(20f, -1f)]
        public void GoatBacksOffInsideTenDriftsInTheBandAndClosesInBeyondFifteen(float distance, float direction)
        {
            Frames(1);
            // With an attack range of 0, the goat never attacks, so only its movement is measured
            // over the 30 frames.
            Scenes.Set(Of<ZombieCoworkerGoatCharacterAI>(PlayRoom.Goat), "attackRange", 0f);
            float x = PlayRoom.Goat.transform.position.x;
            Put(x - distance);
            Of<ZombieCoworkerGoatCharacterAI>(PlayRoom.Goat).GetTarget(Hero);
            Frames(30);
            // The player stands on the left. At 5 and 12 units the goat moves right (+1,
            // DWalking), and at 20 units it moves left toward the player (-1, Walking).
            Assert.Equal(direction, System.Math.Sign(PlayRoom.Goat.transform.position.x - x));
            Assert.Equal(direction > 0 ? States.DWalking : States.Walking, Of<Character>(PlayRoom.Goat).MovementState);
        }

        [Theory]
        [InlineData("Pool: Dumbbells")]
        [InlineData("Pool: Durian")]
        public void PropStoppedAtTheEndWallReturnsToItsPoolFiveSecondsLater(string pool)
        {
            Frames(2);
            Put(PlayRoom.EnemiesRight - 5f);
            GameObject.Find(pool).GetComponent<BasePool<BaseAmmo>>().Get(1, null, Hero);
            BaseAmmo prop = GameObject.Find(pool).GetComponentInChildren<BaseAmmo>();
            // The prop must stop against the end wall, which shows as its collider turning off,
            // within 120 frames. It must still be active 290 frames later and inactive by 310.
            Assert.True(Until(() => !prop.GetComponent<BoxCollider2D>().enabled, 120));
            Frames(290);
            Assert.True(prop.gameObject.activeSelf);
            Assert.True(Until(() => !prop.gameObject.activeSelf, 20));
        }

        [Fact]
        public void PoolHandsOutReleasesAndReusesItsProp()
        {
            Frames(2);
            BookPool pool = Object.FindObjectOfType<BookPool>();
            pool.Get(-1, null, PlayRoom.Goat);
            BaseAmmo first = pool.GetComponentInChildren<BaseAmmo>();
            // For example, a goat at x 30 with x scale -1 places the prop at 28.5.
            Assert.Equal(PlayRoom.Goat.transform.position.x + 1.5f * PlayRoom.Goat.transform.localScale.x, first.transform.position.x, 3);
            Assert.Equal(-8f, first.GetComponent<Rigidbody2D>().velocity.x);
            pool.Release(first);
            Assert.False(first.gameObject.activeSelf);
            // Release must deactivate the prop and also zero its velocity.
            Assert.Equal(Vector2.zero, first.GetComponent<Rigidbody2D>().velocity);
            pool.Get(1, null, PlayRoom.Goat);
            Assert.True(first.gameObject.activeSelf);
            // The second Get reactivates the same released prop, so the pool still holds a single
            // child.
            Assert.Equal(1, pool.transform.childCount);
        }

        [Fact]
        public void RoomLocksTheCameraAndItsWallsAlertsItsEnemiesAndOpensWhenTheLastIsDefeated()
        {
            ProCamera2DNumericBoundaries numeric = Object.FindObjectOfType<ProCamera2DNumericBoundaries>();
            // The boundaries are saved before the player enters, so the last check can compare
            // against the camera's state before the room.
            Vector4 before = new Vector4(numeric.TopBoundary, numeric.BottomBoundary, numeric.LeftBoundary, numeric.RightBoundary);
            EnterRoom();
            // Messages are matched as substrings of the whole log joined with newlines, so other
            // lines around them do not matter.
            Assert.Contains("玩家闯入，执行事件", string.Join("\n", log));
            Assert.NotNull(GameObject.Find("EnemyRoomAirWall0"));
            Assert.True(Field<bool>(Of<BaseEnemyCharacterAI>(PlayRoom.Pig), "_isAlert"));
            Assert.True(Field<bool>(Of<BaseEnemyCharacterAI>(PlayRoom.PigG), "_isAlert"));
            Frames(20);
            // 20 frames after entering, the camera is locked to 15 units on each side of the
            // room's x, 30 wide.
            Assert.Equal(PlayRoom.EnemyRoom.transform.position.x - 15f, numeric.LeftBoundary);
            Assert.Equal(PlayRoom.EnemyRoom.transform.position.x + 15f, numeric.RightBoundary);

            Defeat(PlayRoom.Pig);
            // One enemy is left, so wall 1 must still stand. Both walls must be gone only after
            // the second defeat.
            Assert.Equal(1, Field<int>(PlayRoom.EnemyRoom.GetComponent<EnemyRoom_ActiveAndClear_Base_Script>(), "_enemyCount"));
            Assert.NotNull(GameObject.Find("EnemyRoomAirWall1"));
            Defeat(PlayRoom.PigG);
            Assert.Contains("房间内已经没有剩余敌人", string.Join("\n", log));
            Assert.Null(GameObject.Find("EnemyRoomAirWall0"));
            Put(PlayRoom.EnemyRoom.transform.position.x);
            // The player walks back to the room's centre, and 20 frames later all four boundaries
            // must equal the saved values.
            Frames(20);
            Assert.Equal(before, new Vector4(numeric.TopBoundary, numeric.BottomBoundary, numeric.LeftBoundary, numeric.RightBoundary));
        }
}
}
