// The weapons in scene 2 as the player program builds it (with the hit feedback of hurt and stomp): an
// attack sequence on the training dummy, the drop-and-pick-up round trip, durability down to breaking
// and the fallback, and the damage parts by mode. Animation events are sent as the animator would.
using System.Linq;
using Player;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SolratroAdventure.CharacterStates;

namespace Tests
{
    /// <summary>
    /// Each test starts scene 2, waits ten frames, and drives the hero's weapons with key presses
    /// and with SendMessage calls named after animation events. Dummy is the target, and the
    /// arithmetic below shows it starting at 200 health.
    /// </summary>
    public class WeaponTests : GameTest
    {
        private static SolratroCharacter Hero => PlayRoom.Character.GetComponent<SolratroCharacter>();

        private static Character Dummy => PlayRoom.Dummy.GetComponent<Character>();

        /// <summary>
        /// SendMessage calls the method on every component of the first object found by that name.
        /// </summary>
        private static void Event(string target, string method) => GameObject.Find(target).SendMessage(method);

        /// <summary>
        /// Reads the sprite name of a HUD image found by object name, such as the weapon icon or a
        /// durability digit.
        /// </summary>
        private static string Hud(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;

        /// <summary>Stands at the named pickup and presses Use; the pickup pose ends as its clip would.</summary>
        private static void PickUp(string pickup)
        {
            // Three frames on the pickup let its trigger register before F (Use) is pressed.
            // RecoverGetItem then ends the pickup pose.
            PlayRoom.Character.transform.position = GameObject.Find(pickup).transform.position;
            Frames(3);
            Press(KeyCode.F);
            Event("CharacterAnim", "RecoverGetItem");
            Frames(2);
        }

        /// <summary>One hit window of the weapon on the dummy in front (a physics step), then the hit-stop runs out.</summary>
        private static void Hit(string weapon)
        {
            // Colliders stay on for two frames so that a physics step sees the overlap. The six
            // frames after cancelling cover the hit-stop, during which time scale drops to 0.001.
            Event(weapon, "ActiveAllCollider");
            Frames(2);
            Event(weapon, "CancelAllCollider");
            Frames(6);
        }

        [Fact]
        public void BaguetteComboQueuesAPressAndItsHitShowsTheFeedback()
        {
            Start(2);
            Frames(10);
            // J starts Attack_A1 in the main slot and bans movement while it runs.
            Press(KeyCode.J);
            Assert.Equal(MovementStates.Attack_A1, Hero.WeaponState[0]);
            Assert.True(Hero.AttackBanMove);
            Frames(5);
            // The J pressed during A1 is queued, so the _A1Recover event moves the hero straight
            // into Attack_A2.
            Press(KeyCode.J);
            Event("Baguette", "_A1Recover");
            Assert.Equal(MovementStates.Attack_A2, Hero.MovementState);

            Event("Baguette", "ActiveAllCollider");
            Frames(2);
            // One baguette hit takes the dummy from 200 to 178 and starts hit-stop. A StrikeFX
            // clone with the StrikeSmall controller appears near x 1.4, and the hit sound plays.
            Assert.Equal(178, Dummy.HealthPoint);
            Assert.Equal(0.001f, Time.timeScale);
            GameObject strike = GameObject.Find("StrikeFX(Clone)");
            Assert.Equal(1.4f, strike.transform.position.x, 2);
            Assert.Equal("StrikeSmall", strike.GetComponent<Animator>().runtimeAnimatorController.name);
            Assert.True(GameObject.Find("BaguetteHit(Clone)").GetComponent<AudioSource>().isPlaying);
            // Four more frames end the hit-stop and restore time scale 1.
            Frames(4);
            Assert.Equal(1f, Time.timeScale);

            Event("Baguette", "CancelAllCollider");
            // The recover events step A2 into Attack_A2d and then to NoAttack. The movement state
            // returns to Idle only after two more frames.
            Event("Baguette", "_A2Recover");
            Assert.Equal(MovementStates.Attack_A2d, Hero.MovementState);
            Event("Baguette", "_A2dRecover");
            Assert.Equal(MovementStates.NoAttack, Hero.WeaponState[0]);
            Assert.False(Hero.Attacking);
            Frames(2);
            Assert.Equal(MovementStates.Idle, Hero.MovementState);
        }

        [Fact]
        public void ADroppedWeaponComesBackWithItsDurabilityAndWetness()
        {
            Start(2);
            Frames(10);
            // Neither a tap of F nor a 70-frame hold drops the baguette.
            Press(KeyCode.F);
            Commands.Hold(KeyCode.F, 70);
            Assert.Null(GameObject.Find("BaguetteItem(Clone)"));
            Assert.Equal("Baguette", Hero.WeaponName);

            PickUp("MopItem");
            Assert.Equal("Mop", Hero.MainWeapon.name);
            Assert.Null(GameObject.Find("MopItem"));
            // ToWet makes the mop wet before the hit. One hit leaves 14 of a maximum 15
            // durability.
            Event("Mop", "ToWet");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            Frames(2);
            Hit("Mop");
            Assert.Equal(14, Hero.MainWeapon.GetComponent<MopWeaponScript>().Durability);

            // A 55-frame hold keeps the mop; the 10 further frames drop it, and the HUD shows the
            // baguette again.
            Commands.Hold(KeyCode.F, 55);
            Assert.Equal("Mop", Hero.MainWeapon.name);
            Commands.Hold(KeyCode.F, 10);
            Assert.Equal("Baguette", Hero.MainWeapon.name);
            Assert.Equal("Weapon_Baguette", Hud("Image"));
            GameObject dropped = GameObject.Find("MopItem(Clone)");
            // The dropped MopItem clone keeps the wet state.
            Assert.Equal(MopState.Wet, dropped.GetComponentInChildren<MopItemScript>().mopState);

            Frames(2);
            // Pressing F where the mop fell picks it up again with durability 14, the wet state
            // and the wet icon.
            Press(KeyCode.F);
            Frames(2);
            var mop = Hero.MainWeapon.GetComponent<MopWeaponScript>();
            Assert.Equal(14, mop.Durability);
            Assert.Equal(15, mop.MaxDurability);
            Assert.Equal(MopState.Wet, mop.MopState);
            Assert.Equal("Weapon_MopWet", Hud("Image"));
            // The digits show 14 of 15 as a percentage: 93.3 rounds down to 93, shown as 9 and 3.
            Assert.Equal("UI_NumberWhite_9", Hud("Number1"));
            Assert.Equal("UI_NumberWhite_3", Hud("Number2"));
        }

        [Fact]
        public void WeaponsBrokenByHitsFallBackAndABrokenCupIsGone()
        {
            Start(2);
            Frames(10);
            // Setting the pickup's ItemDurability to 2 before picking it up makes two keyboard
            // hits wear it out.
            GameObject.Find("KeyboardItem").GetComponentInChildren<ItemScript>().ItemDurability = 2;
            PickUp("KeyboardItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            Frames(2);
            Press(KeyCode.J);
            Event("Keyboard", "_B1pRecover");
            Hit("Keyboard");
            Hit("Keyboard");
            Assert.Equal(0, Hero.MainWeapon.GetComponent<KeyboardWeaponScript>().Durability);
            // At 0 durability a KeyparsDrop clone spawns and the digit turns red. The keyboard
            // stays in hand until the combo's recover events run out, and then the baguette
            // returns.
            Assert.NotNull(GameObject.Find("KeyparsDrop(Clone)"));
            Assert.Equal("UI_NumberRed_0", Hud("Number1"));
            Assert.Equal("Keyboard", Hero.MainWeapon.name);
            Event("Keyboard", "_B1Recover");
            Event("Keyboard", "_B2Recover");
            Event("Keyboard", "_B2dRecover");
            Assert.Equal("Baguette", Hero.MainWeapon.name);
            Frames(2);
            Assert.Equal("Weapon_Baguette", Hud("Image"));

            PickUp("CupItem");
            // The whole cup (1 of 1) reads 100 in the sub slot.
            Transform sub = GameObject.Find("WeaponGroup").transform.Find("SubWeapon");
            Assert.Equal(new[] { "UI_NumberWhite_1", "UI_NumberWhite_0", "UI_NumberWhite_0" },
                new[] { 0, 1, 2 }.Select(i => sub.Find("Number" + i).GetComponent<Image>().sprite.name));
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.2f, 0f, 0f);
            Frames(2);
            // H is the sub attack, and the cup's first swing uses it up. After _A1Recover and one
            // frame, the sub slot and its HUD are gone, so a further H starts nothing.
            Press(KeyCode.H);
            Assert.Equal(MovementStates.Attack_A1, Hero.WeaponState[1]);
            Hit("Cup");
            Assert.True(GameObject.Find("HitEffect").activeInHierarchy);
            Event("Cup", "_A1Recover");
            Frames(1);
            Assert.Null(Hero.SubWeapon);
            Assert.Null(GameObject.Find("SubWeapon"));
            Press(KeyCode.H);
            Assert.False(Hero.Attacking);
            Assert.Equal(MovementStates.Null, Hero.WeaponState[1]);

            // A mop worn out in its charged loop ends it though Attack is still held.
            GameObject.Find("MopItem").GetComponentInChildren<ItemScript>().ItemDurability = 1;
            PickUp("MopItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            // J is held for 16 frames to reach the charged start, and the D1p and D1 recover
            // events lead into the D1l loop.
            Input.SetKey(KeyCode.J, true);
            Frames(16);
            Event("Mop", "_D1pRecover");
            Event("Mop", "_D1Recover");
            Assert.Equal(MovementStates.Attack_D1l, Hero.WeaponState[0]);
            // One hit at durability 1 wears the mop out, so _D1lRecover ends the attack and the
            // baguette returns while J is still down.
            Hit("Mop");
            Event("Mop", "_D1lRecover");
            Assert.False(Hero.Attacking);
            Assert.Equal("Baguette", Hero.MainWeapon.name);
            Input.SetKey(KeyCode.J, false);
        }

        [Fact]
        public void DamagePartsFollowTheTargetsAndTheWeaponsModes()
        {
            Start(2);
            Frames(10);
            PickUp("KeyboardItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            Frames(2);
            var keyboard = Hero.MainWeapon.GetComponent<KeyboardWeaponScript>();

            // Precision target, Precision weapon: base + item multiplication (none) + item addition (the test item's 2) + base.
            Hit("Keyboard");
            // With a base of 8, this hit takes 8 + 2 + 8 = 18 and wears durability by one, to 19.
            Assert.Equal(200 - 18, Dummy.HealthPoint);
            Assert.Equal(19, keyboard.Durability);

            // A Simple weapon returns its base damage from every part, and each part wears it.
            keyboard.damageCountMode = DamageCountMode.Simple;
            Hit("Keyboard");
            // Three parts of 8 give 24, and three wears take durability from 19 to 16.
            Assert.Equal(182 - 24, Dummy.HealthPoint);
            Assert.Equal(16, keyboard.Durability);

            // A Simple target takes part 1 only.
            Dummy.damageCountMode = DamageCountMode.Simple;
            Hit("Keyboard");
            // Only part 1's 8 lands, with one wear from 16 to 15.
            Assert.Equal(158 - 8, Dummy.HealthPoint);
            Assert.Equal(15, keyboard.Durability);

            // A hit box with no weapon beside it: part 1's fallback of 1, and nothing from parts 2 and 3.
            Dummy.damageCountMode = DamageCountMode.Precision;
            HitScript bare = new GameObject("BareHit").AddComponent<HitScript>();
            bare.AttackTarget = AttackTarget.Player;
            // OnTriggerEnter2D is called directly on the dummy's first hurt box, so no physics
            // step is needed.
            Engine.CallMessage(Dummy.hurtCollider2Ds[0].GetComponent<CharacterHurtScript>(), "OnTriggerEnter2D", bare.gameObject.AddComponent<BoxCollider2D>());
            Assert.Equal(150 - 1, Dummy.HealthPoint);
        }

        [Fact]
        public void RemovedWeaponsLeaveTheCharactersEventsAndAnEndlessSubLeavesTheMainDigits()
        {
            Start(2);
            Frames(10);
            // The baguette and keyboard components are kept before removal so their delegate
            // targets can be checked afterwards.
            var baguette = Hero.MainWeapon.GetComponent<SolratroBaseWeaponScript>();
            PickUp("KeyboardItem");
            var keyboard = Hero.MainWeapon.GetComponent<SolratroBaseWeaponScript>();
            Event("Keyboard", "RemoveAndNoWeapon");

            // A sub weapon in infinite mode: the main slot (the Pan's) keeps its digits.
            PickUp("PanItem");
            // AddSubAttackEvent(1) is called directly; the test then reads SubWeapon as the cup.
            Hero.AddSubAttackEvent(1);
            var cup = Hero.SubWeapon.GetComponent<SolratroBaseWeaponScript>();
            // Scenes.Set turns on the cup's infinite-mode flag. The main digits stay enabled and
            // the PositiveInfinity image stays off, so the sub's mode does not spread to the main
            // slot.
            Scenes.Set(cup.GetComponent<WeaponDurabilityExtendScript>(), "_isPositiveInfinityMode", true);
            Frames(2);
            Assert.True(Singleton<UI_WeaponGroupScript>.Instance._mainWeaponNumber[0].enabled);
            Assert.False(GameObject.Find("PositiveInfinity").GetComponent<Image>().enabled);

            Event("Cup", "RemoveAndNoWeapon");
            // None of the four character events may still hold a handler whose target is a removed
            // weapon. A null event counts as empty.
            foreach (System.Delegate handlers in new System.Delegate[] { Hero.eventAttack, Hero.eventCancelJump, Hero.eventSubAttack, Hero.eventSubAttackReleased })
            {
                Assert.DoesNotContain(handlers?.GetInvocationList() ?? new System.Delegate[0],
                    d => d.Target == (object)baguette || d.Target == (object)keyboard || d.Target == (object)cup);
            }
        }

        [Fact]
        public void CrowbarHitsPushThePigAwayUntilItFalls()
        {
            Start(2);
            Frames(10);
            PickUp("CrowbarItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            Frames(2);
            Press(KeyCode.J);
            Hit("Crowbar");
            Frames(20);
            // One crowbar hit takes 32 health (200 to 168), and within 20 frames the dummy has
            // been pushed to about x 2.64.
            Assert.Equal(168, Dummy.HealthPoint);
            Assert.Equal(2.64f, PlayRoom.Dummy.transform.position.x, 2);

            for (int i = 0; i < 6; i++)
            {
                // The hero is placed 1.5 units behind the dummy before each hit because every hit
                // pushes it away.
                PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
                Frames(2);
                Hit("Crowbar");
            }
            Assert.Equal(MovementStates.Defeat, Dummy.MovementState);
        }

        [Fact]
        public void TheWeaponWallStandsWithoutAMainWeaponAndOpensWithOne()
        {
            Start(2);
            Frames(10);
            GameObject wall = GameObject.Find("WeaponWall");
            Event("Baguette", "RemoveAndNoWeapon");
            PlayRoom.Character.transform.position = new Vector3(PlayRoom.WeaponWallX - 6f, 1.2f, 0f);
            // With no main weapon, 90 frames of walking right from six units short stop the hero
            // about one unit before WeaponWallX.
            Commands.Hold(KeyCode.D, 90);
            Assert.True(wall.activeSelf);
            Assert.Equal(PlayRoom.WeaponWallX - 1f, PlayRoom.Character.transform.position.x, 1);

            // AddMainAttackEvent(0) restores a main weapon, and within three frames the wall
            // deactivates and the hero can walk past it.
            Hero.AddMainAttackEvent(0);
            Frames(3);
            Assert.False(wall.activeSelf);
            Commands.Hold(KeyCode.D, 30);
            Assert.True(PlayRoom.Character.transform.position.x > PlayRoom.WeaponWallX + 1f);
        }

        [Fact]
        public void CoffeeHealsWithUpHeldAndItsSplashHurtsWithTheDrinkersItems()
        {
            Start(2);
            Frames(10);
            PickUp("CoffeeCupItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.2f, 0f, 0f);
            Frames(2);
            GameObject first = Hero.SubWeapon;
            // Holding W while pressing H drinks: the state becomes CoffeeTime and health rises
            // from 3 to 4. After _A1Recover a new CoffeeCup object replaces the first.
            Input.SetKey(KeyCode.W, true);
            Frames(1);
            Hero.HealthPoint = 3;
            Press(KeyCode.H);
            Input.SetKey(KeyCode.W, false);
            Assert.Equal(MovementStates.CoffeeTime, Hero.MovementState);
            Assert.Equal(4, Hero.HealthPoint);
            Event("CoffeeCup", "_A1Recover");
            Frames(2);
            Assert.NotEqual(first, Hero.SubWeapon);
            Assert.Equal("CoffeeCup", Hero.SubWeapon.name);

            Press(KeyCode.H);
            Hit("CoffeeCup");
            Frames(10);
            // 18 from the cup (Precision: 8 + 2 + 8), then 6 a drop of the splash (2 + 2 + 2).
            Assert.InRange(Dummy.HealthPoint, 200 - 18 - 6 * 6, 200 - 18 - 6);
            Event("CoffeeCup", "_A1Recover");
            Frames(1);
            Assert.Null(Hero.SubWeapon);
        }

        [Fact]
        public void UmbrellaComboRunsWhileHeldThrustsUpAndGlides()
        {
            Start(2);
            Frames(10);
            PickUp("UnbrellaItem");
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(1.5f, 0f, 0f);
            Frames(2);
            // Holding J from rest starts Attack_C1p. One hit takes 22 health, the combo runs C1,
            // C1d and then C1dd while J stays down, and releasing J ends at NoAttack on the next
            // frame.
            Input.SetKey(KeyCode.J, true);
            Frames(1);
            Assert.Equal(MovementStates.Attack_C1p, Hero.MovementState);
            Event("Unbrella", "_C1pRecover");
            Hit("Unbrella");
            Assert.Equal(178, Dummy.HealthPoint);
            Event("Unbrella", "_C1Recover");
            Event("Unbrella", "_C1dRecover");
            Assert.Equal(MovementStates.Attack_C1dd, Hero.MovementState);
            Input.SetKey(KeyCode.J, false);
            Frames(1);
            Assert.Equal(MovementStates.NoAttack, Hero.WeaponState[0]);

            // W with J gives the upward thrust. Ten frames later the hero is above y 1.5 with
            // HitUp active, and 60 more frames land it with the attack over.
            Input.SetKey(KeyCode.W, true);
            Press(KeyCode.J);
            Input.SetKey(KeyCode.W, false);
            Assert.Equal(MovementStates.Attack_UpA1, Hero.MovementState);
            Frames(10);
            Assert.True(PlayRoom.Character.transform.position.y > 1.5f);
            Assert.True(GameObject.Find("HitUp").activeSelf);
            Frames(60);
            Assert.True(Hero.Ground);
            Assert.False(Hero.Attacking);

            // Holding K for 40 frames reaches the OpeningUnbrella clip. Once OpeningUnbrellaToOpen
            // is sent, DropFloat is set and the fall settles at -1 in y.
            Input.SetKey(KeyCode.K, true);
            Frames(40);
            Assert.Equal("OpeningUnbrella", Hero.MainWeapon.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name);
            Event("Unbrella", "OpeningUnbrellaToOpen");
            Frames(5);
            Assert.True(Hero.DropFloat);
            Assert.Equal(-1f, PlayRoom.Character.GetComponent<Rigidbody2D>().velocity.y, 2);
            Input.SetKey(KeyCode.K, false);
        }

        [Fact]
        public void UmbrellaParriesAThrownMug()
        {
            Start(2);
            Frames(10);
            PickUp("UnbrellaItem");
            Press(KeyCode.J);
            Event("Unbrella", "_C1pRecover");
            Event("Unbrella", "ActiveAllCollider");
            // The mug spawns at the hero while the umbrella's colliders are active in C1. The
            // parry sets Defense_C1, the mug plays Drop, and health reads 6.
            BasePoolSpawner<MugCupPool, BaseAmmo, MugCupPoolSpawner>.Instance.Spawn(1, null, PlayRoom.Character, PlayRoom.Character);
            Frames(2);
            Assert.Equal(MovementStates.Defense_C1, Hero.WeaponState[0]);
            Assert.True(GameObject.Find("Pool: MugCup").GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Drop"));
            Assert.Equal(6, Hero.HealthPoint);
        }

        [Fact]
        public void MopTapsOnReleaseAndChargesWhileHeldLeavingWetnessBehind()
        {
            Start(2);
            Frames(10);
            PickUp("MopItem");
            // A tap of J with the dry mop gives the D2 tap, and its two recover events return the
            // slot to NoAttack.
            Press(KeyCode.J);
            Frames(1);
            Assert.Equal(MovementStates.Attack_D2, Hero.MovementState);
            Event("Mop", "_D2Recover");
            Event("Mop", "Recover0");
            Assert.Equal(MovementStates.NoAttack, Hero.WeaponState[0]);

            Event("Mop", "ToWet");
            Input.SetKey(KeyCode.J, true);
            // A held J with the wet mop is still NoAttack at 8 frames and in Attack_D1p by 16, so
            // the charge begins between the two.
            Frames(8);
            Assert.Equal(MovementStates.NoAttack, Hero.WeaponState[0]);
            Frames(8);
            Assert.Equal(MovementStates.Attack_D1p, Hero.WeaponState[0]);
            Event("Mop", "_D1pRecover");
            // The wet mop plays the MopWetSwing sound when the swing starts.
            Assert.True(GameObject.Find("MopWetSwing(Clone)").GetComponent<AudioSource>().isPlaying);
            Event("Mop", "_D1Recover");
            Assert.Equal(MovementStates.Attack_D1l, Hero.WeaponState[0]);
            Input.SetKey(KeyCode.J, false);
            Frames(1);
            // With J released during D1l, _D1lRecover ends the attack and leaves a WetEffect
            // behind.
            Event("Mop", "_D1lRecover");
            Assert.Equal(MovementStates.NoAttack, Hero.WeaponState[0]);
            Assert.NotNull(GameObject.Find("WetEffect"));
        }

        [Fact]
        public void ACupThrownWithUpHeldFliesToTheTargetAndBreaks()
        {
            Start(2);
            Frames(10);
            PickUp("CupItem");
            // Four units back, W held with H throws the cup, and ThrowCup sets its durability to 0
            // at once.
            PlayRoom.Character.transform.position = PlayRoom.Dummy.transform.position - new Vector3(4f, 0f, 0f);
            Frames(2);
            Input.SetKey(KeyCode.W, true);
            Press(KeyCode.H);
            Input.SetKey(KeyCode.W, false);
            Event("Cup", "ThrowCup");
            Assert.Equal(0, Hero.SubWeapon.GetComponent<CupWeaponScript>().Durability);
            Frames(2);
            // The flying cup passes 10 in x velocity. After 20 frames it has hit (200 to 178) and
            // is gone, and time scale is back to 1.
            Assert.True(GameObject.Find("ThrowCup").GetComponent<Rigidbody2D>().velocity.x > 10f);
            Frames(20);
            Assert.Equal(178, Dummy.HealthPoint);
            Assert.Null(GameObject.Find("ThrowCup"));
            Assert.Equal(1f, Time.timeScale);
            Event("Cup", "_A1Recover");
            Frames(1);
            Assert.Null(Hero.SubWeapon);
        }
    }
}
