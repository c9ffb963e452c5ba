// Issue 7: enemies, thrown props and the enemy room (J16-J21), through scene 2 as the player program builds it.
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
    public class EnemyTests : GameTest
    {
        private readonly List<string> log = new List<string>();

        public EnemyTests()
        {
            Start(2);
            Engine.Output = log.Add;
        }

        private static GameObject Hero => GameObject.FindWithTag("Player");

        private static T Of<T>(GameObject go) => go.GetComponent<T>();

        private static void Put(float x) => Hero.transform.position = new Vector3(x, Hero.transform.position.y, 0f);

        private static float BullX => PlayRoom.Bull.transform.position.x;

        private static Collider2D HurtBox(GameObject enemy) => Of<Character>(enemy).hurtCollider2Ds[0];

        /// <summary>A blow from the player's side landing on a box: a weapon's hit box for a few frames.</summary>
        private static void Blow(Collider2D box, int damage, AttackTarget side = AttackTarget.Player, float dx = 0f, float dy = 0f, bool recoverAttackTime = false)
        {
            var blow = new GameObject("PlayerBlow");
            blow.transform.position = box.bounds.center + new Vector3(dx, dy, 0f);
            blow.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            BoxCollider2D collider = blow.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(0.5f, 0.5f);
            collider.offset = new Vector2(-dx, -dy);
            collider.isTrigger = true;
            Scenes.Set(blow.AddComponent<NormalWeaponScript>(), "_basedamage", damage);
            HitScript hit = blow.AddComponent<HitScript>();
            hit.targetScript = blow;
            hit.AttackTarget = side;
            hit.AttackMode_RecoverAttackFullTime = recoverAttackTime;
            Frames(3);
            Object.Destroy(blow);
            Frames(1);
        }

        [Fact]
        public void ZoneAlertsItsEnemyWidensAndRestoresUnlessAlwaysAlert()
        {
            CoworkerBullCharacterAI ai = Of<CoworkerBullCharacterAI>(PlayRoom.Bull);
            BoxCollider2D zone = GameObject.Find("BullFindZone").GetComponent<BoxCollider2D>();

            Put(BullX - 8f);
            Frames(3);
            Assert.True(Field<bool>(ai, "_isAlert"));
            Assert.Equal(60f, zone.size.x);

            Put(BullX - 31f);
            Frames(3);
            Assert.False(Field<bool>(ai, "_isAlert"));
            Assert.Equal(20f, zone.size.x);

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
            Frames(3);
            Assert.Equal(-1f, PlayRoom.Bull.transform.localScale.x);
            Assert.Equal(States.Covert_Low, bull.MovementState);
            Assert.True(GameObject.Find("BullCatchArea") != null);

            Frames(65);
            Assert.Equal(States.Running, bull.MovementState);
            Frames(70);
            Assert.Same(Hero, bull.catchObject);
            Assert.Same(PlayRoom.Bull.transform, Hero.transform.parent);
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
            Frames(1);
            Blow(HurtBox(PlayRoom.Bull), 10);
            Assert.Equal(30, bull.HealthPoint);
            Assert.Equal(States.Hurt, bull.MovementState);
            Assert.True(GameObject.Find("BullBody").GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("HurtWhite"));
            Assert.Null(GameObject.Find("BullHair"));

            Frames(70);
            Assert.False(bull.Hurting);
            Blow(HurtBox(PlayRoom.Bull), 10);
            Assert.Equal(States.Hurt_Hurt, bull.MovementState);
            GameObject hair = GameObject.Find("BullHair");
            Assert.Null(hair.transform.parent);
            Frames(160);
            Assert.True(hair == null);
            Blow(HurtBox(PlayRoom.Bull), 5);
            Assert.Null(GameObject.Find("BullHair"));

            Blow(HurtBox(PlayRoom.Bull), 20);
            Assert.Equal(States.Defeat, bull.MovementState);
            Assert.False(bull.Life);
            Commands.SendEvent("BullBody", "Defeat", System.Console.Out);
            Frames(185);
            Assert.True(PlayRoom.Bull == null);
        }

        [Fact]
        public void RammingBullFlashesItsEyesThenStrikesAtShortRange()
        {
            CoworkerBullY bull = Of<CoworkerBullY>(PlayRoom.BullY);
            Put(PlayRoom.BullY.transform.position.x - 3f);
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
            bull.MovementState = States.Running;
            bull.MoveSpeed = 8f * direction;
            PlayRoom.Bull.transform.localScale = new Vector3(direction, 1f, 1f);
            Scenes.Set(bull, "jerkingDirection", direction);
            Scenes.Set(bull, "jerkingKeepTime", 1.99f);
            Frames(1);
            Assert.Equal(skid, bull.MovementState);
        }

        [Fact]
        public void CooldownIsTheBaseOneThatAHitDelays()
        {
            CoworkerBullCharacterAI ai = Of<CoworkerBullCharacterAI>(PlayRoom.Bull);
            Frames(1);
            ai.AttackTimeCount = 1f;
            Blow(HurtBox(PlayRoom.Bull), 1, recoverAttackTime: true);
            Assert.Equal(1.25f, ai.AttackTimeCount, 3);
            ai.AttackTimeCount = 2.3f;
            Blow(HurtBox(PlayRoom.Bull), 1, recoverAttackTime: true);
            Assert.Equal(2.3f, ai.AttackTimeCount, 3);
        }

        [Fact]
        public void GuardWaveStaysWithinTheBullsBox()
        {
            Frames(1);
            CharacterHurtScript hurt = HurtBox(PlayRoom.Bull).GetComponent<CharacterHurtScript>();
            hurt.resistFrontAttack = true;
            PlayRoom.Bull.transform.localScale = new Vector3(1f, 1f, 1f);
            Blow(HurtBox(PlayRoom.Bull), 5, AttackTarget.Enemy, 1f, 3f);
            Assert.Equal(40, Of<Character>(PlayRoom.Bull).HealthPoint);
            GameObject wave = GameObject.Find("BullGuardWave");
            Assert.Equal(PlayRoom.Bull.transform.position.y + 1f, wave.transform.position.y, 3);
            Assert.True(wave.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GuardWave"));
        }
    }
}
