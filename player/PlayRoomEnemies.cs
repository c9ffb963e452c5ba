// Scene 2, the enemies: the cleaner owl, the bull and the ramming bull, an enemy room with
// the zombie pig and pig G, and the zombie goat with its four ammo pools, each wired as its scripts
// read it. They stand on their own stretch of ground right of the room, apart from each other.
using Com.LuisPedroFonseca.ProCamera2D;
using SolratroAdventure;
using UnityEngine;
using static Player.Scenes;

namespace Player
{
    public static partial class PlayRoom
    {
        /// <summary>
        /// Layer of every enemy root built by Body; BuildEnemies turns off enemy-to-enemy contact
        /// on it, so the bull, the pigs, the goat and the owl pass through one another while each
        /// still stands on the ground layer.
        /// </summary>
        public const int EnemyLayer = 9;
        /// <summary>
        /// Layer of the owl's thrown bucket; it collides with neither enemies nor other ammo, and,
        /// once BuildEnemies has run, not with the player's body either, so its solid box meets
        /// mainly the ground.
        /// </summary>
        public const int AmmoLayer = 10;

        /// <summary>Layers of the enemies' hit boxes and of their hurt boxes (and the props'): they pass each other. The props' hit boxes are on the ammo layer, so a dumbbell hit back meets the enemies.</summary>
        public const int EnemyHitLayer = 13;
        /// <summary>
        /// HurtBox and the owl's bucket boxes go on this layer. With the hit layer ignoring it, an
        /// enemy's attack box never registers on another enemy's hurt box.
        /// </summary>
        public const int EnemyHurtLayer = 14;

        /// <summary>The player's hurt box takes AttackTarget.Enemy (as CoworkerBullCatchArea reads it), so the enemies' hits aim at Enemy.</summary>
        public const AttackTarget EnemyHits = AttackTarget.Enemy;
        /// <summary>The player's weapons and stomp box carry AttackTarget.Player (as a dumbbell the player hits back does), so the enemies' hurt boxes and the props take Player.</summary>
        public const AttackTarget PlayerHits = AttackTarget.Player;

        /// <summary>Left and right end of the enemies' ground.</summary>
        public const float EnemiesLeft = 95f, EnemiesRight = 225f;

        /// <summary>
        /// Each of these is null until BuildEnemies has run and is set once there; the setters are
        /// private, so other files only read them.
        /// </summary>
        public static GameObject Owl { get; private set; }
        public static GameObject Bull { get; private set; }
        public static GameObject BullY { get; private set; }
        public static GameObject Pig { get; private set; }
        public static GameObject PigG { get; private set; }
        public static GameObject Goat { get; private set; }
        public static GameObject EnemyRoom { get; private set; }

        /// <summary>
        /// Inactive holder for the enemies' sound objects. Sound looks its children up by name, so
        /// it must exist before the first Sound call; BuildEnemies creates it before building any
        /// enemy.
        /// </summary>
        private static GameObject sounds;

        /// <summary>
        /// Build calls this after BuildCharacter, so the "Player" tag already finds the character
        /// on PlayerLayer (12). The layer rules come first, then the sound holder, the ground, and
        /// the enemies from left to right. The enemy room comes after Pig and PigG because it takes
        /// those objects as its list.
        /// </summary>
        static partial void BuildEnemies()
        {
            // Physics2D.IgnoreLayerCollision is a global matrix setting, not tied to these
            // objects, so it also holds for enemies or ammo made later.
            Physics2D.IgnoreLayerCollision(EnemyLayer, EnemyLayer);
            Physics2D.IgnoreLayerCollision(AmmoLayer, EnemyLayer);
            Physics2D.IgnoreLayerCollision(AmmoLayer, AmmoLayer);
            Physics2D.IgnoreLayerCollision(EnemyHitLayer, EnemyHurtLayer);
            // The enemies and their props pass through the player's body; their hit and hurt boxes meet it.
            GameObject player = GameObject.FindWithTag("Player");
            // Skips the Default layer and the ground layer, because ignoring either of them would
            // let enemies and ammo pass through every Default object or fall through the floor.
            // With the character on layer 12, both ignores apply.
            if (player != null && player.layer != 0 && player.layer != GroundLayer)
            {
                Physics2D.IgnoreLayerCollision(EnemyLayer, player.layer);
                Physics2D.IgnoreLayerCollision(AmmoLayer, player.layer);
            }
            // Kept inactive, so the AudioSources beneath it never run here and serve only as
            // copies for SoundEffectManager.
            sounds = Node("EnemySounds", null, Vector3.zero);
            sounds.SetActive(false);

            // Centre x is (95 + 225) / 2 = 160 and Box makes it 225 - 95 = 130 wide, so the ground
            // spans x 95 to 225. The top is at y 0, level with the room's floor.
            GameObject ground = Node("EnemyGround", null, new Vector3((EnemiesLeft + EnemiesRight) / 2f, -0.5f, 0f), GroundLayer);
            Box(ground, EnemiesRight - EnemiesLeft, 1f, false);
            // At x 224.5 and 1 wide, the wall fills x 224 to 225, the last metre of the enemy
            // ground; 10 high around y 5, it stands from y 0 to 10.
            GameObject end = Node("EnemyEndWall", null, new Vector3(EnemiesRight - 0.5f, 5f, 0f), GroundLayer);
            Box(end, 1f, 10f, false);

            // The owl is the only enemy placed in the air (y 5); CharacterValues leaves Ground
            // false for it and BuildOwl turns its gravity off.
            Owl = BuildOwl(new Vector3(105f, 5f, 0f));
            Bull = BuildBull("Bull", new Vector3(120f, 1f, 0f), false);
            BullY = BuildBull("BullY", new Vector3(140f, 1f, 0f), true);
            Pig = BuildPig("Pig", new Vector3(168f, 0.8f, 0f), false);
            PigG = BuildPig("PigG", new Vector3(178f, 0.8f, 0f), true);
            // The room spans x 155 to 185 and y 0 to 8, which holds Pig at 168 and PigG at 178.
            // The goat at 205 stands outside it.
            EnemyRoom = BuildEnemyRoom(new Vector3(170f, 4f, 0f), new Vector3(30f, 8f, 1f), Pig, PigG);
            Goat = BuildGoat(new Vector3(205f, 0.8f, 0f));
        }

        // ---- the cleaner owl ----

        private static GameObject BuildOwl(Vector3 position)
        {
            // The last argument is the box's vertical offset; every enemy here passes 0, so each
            // box sits centred on its root.
            GameObject owl = Body("Owl", position, 1.2f, 1.2f, 0f);
            // A negative x scale mirrors the owl and all its children; the local offsets given to
            // the children below are mirrored with it.
            owl.transform.localScale = new Vector3(-1f, 1f, 1f);
            CleanerOwl character = owl.AddComponent<CleanerOwl>();
            // 30 health, which becomes both current and maximum, and a move speed of 1.5.
            CharacterValues(character, 30, 1.5f);
            Set(character, "_hurtCharacterSound", new[] { Sound("OwlHurtSound") });
            Set(character, "_bucketHurtSound", new[] { Sound("BucketHurtSound"), Sound("BucketBreakSound") });

            GameObject body = Node("OwlBody", owl, Vector3.zero);
            // Every Anim call makes its own controller asset holding only the listed state names;
            // the owl's body animator is then shared by the animation script and the bucket hurt
            // script.
            Animator animator = Anim(body, "CleanerOwl", "Idle", "Running_Hurt", "Running_To_Hurt", "Hurt", "Defeat", "Defeat_P2", "HurtWhite");
            Sprite(body, "CleanerOwl");
            Set(body.AddComponent<CleanerOwlAttack1>(), "character", character);
            // Its hurt clip's event (RecoverHurt) lets it fly on.
            Set(body.AddComponent<CharacterAnimationRecover>(), "character", character);
            // The animation script sits on the root while the animator it drives sits on the child
            // "OwlBody".
            CleanerOwlCharacterAnimationScript animation = owl.AddComponent<CleanerOwlCharacterAnimationScript>();
            Set(animation, "baseAnimator", animator);
            Set(animation, "character", character);

            // The hurt box matches the 1.2 by 1.2 body box and is the only collider listed in
            // hurtCollider2Ds.
            Collider2D hurt = HurtBox("OwlHurt", owl, character, 1.2f, 1.2f);
            // The bucket it carries: a hit on it hurts the owl and breaks the bucket.
            GameObject carried = Node("OwlBucket", owl, new Vector3(0f, -0.9f, 0f));
            Sprite(carried, "Bucket");
            // The carried bucket's hurt box sits on the enemy hurt layer like the owl's own, so
            // only the player's hits reach it; BucketsHurtScript also gets the owl and the carried
            // object, for hurting and breaking.
            GameObject carriedHurt = Node("OwlBucketHurt", carried, Vector3.zero, EnemyHurtLayer);
            Box(carriedHurt, 0.8f, 0.6f, true);
            BucketsHurtScript bucketsHurt = carriedHurt.AddComponent<BucketsHurtScript>();
            Set(bucketsHurt, "targetCharater", character);
            bucketsHurt.attackTarget = PlayerHits;
            Set(bucketsHurt, "hitEffects", new[] { StrikeEffect("StrikeFX/BucketStrikeFX1") });
            Set(bucketsHurt, "animator", animator);
            Set(bucketsHurt, "bucketObj", carried);

            // The thrown bucket is built inactive under the owl; the owl keeps it in
            // _bucketGameObject, and nothing else here activates it.
            GameObject thrown = BuildThrownBucket(owl, character);
            Set(character, "_bucketGameObject", thrown);
            Set(character, "hurtCollider2Ds", new[] { hurt });
            // The owl has no attack colliders of its own; its harm comes only through the thrown
            // bucket's hit box.
            Set(character, "attackCollider2Ds", new Collider2D[0]);

            // Its sight: the player standing below it for the target time lets it throw.
            GameObject sight = Node("OwlSight", owl, new Vector3(0f, -2.5f, 0f));
            Box(sight, 3f, 4.6f, true);
            RayTargetingInspection inspection = sight.AddComponent<RayTargetingInspection>();
            Set(inspection, "_targetTime", 0.5f);
            Set(inspection, "_character", character);

            // The AI gets no player transforms and starts already alert; the sight box is what
            // finds the player.
            CleanerOwlCharacterAI ai = owl.AddComponent<CleanerOwlCharacterAI>();
            Set(ai, "rayTargetingInspection", inspection);
            Set(ai, "playerTargets", new Transform[0]);
            Set(ai, "_isAlert", true);
            // Body gives every enemy a Rigidbody2D with default gravity; zeroing it here lets the
            // owl hover at y 5.
            owl.GetComponent<Rigidbody2D>().gravityScale = 0f;
            return owl;
        }

        /// <summary>The bucket the owl drops: it falls on the player, and a hit sends it flying.</summary>
        private static GameObject BuildThrownBucket(GameObject owl, CleanerOwl owner)
        {
            // Local position (0, -0.9) is where the carried bucket hangs, so the dropped bucket
            // appears in its place. Node does not copy the parent's layer, so the ammo layer is
            // passed explicitly.
            GameObject bucket = Node("ThrownBucket", owl, new Vector3(0f, -0.9f, 0f), AmmoLayer);
            bucket.SetActive(false);
            Rigidbody2D body = bucket.AddComponent<Rigidbody2D>();
            body.gravityScale = 2f;
            // The root box is solid, not a trigger, so with gravity 2 the bucket falls and lands
            // on the ground, while its ammo layer keeps it clear of enemies and the player's body.
            BoxCollider2D box = Box(bucket, 0.8f, 0.8f, false);
            Animator animator = Anim(bucket, "Bucket", "Bucket", "Bucket_Hit");

            // The damaging child sits on the enemy hit layer and aims at Enemy, so it strikes the
            // player's hurt box for 1 but never the owl's own hurt boxes.
            GameObject hit = Node("ThrownBucketHit", bucket, Vector3.zero, EnemyHitLayer);
            BoxCollider2D hitBox = Box(hit, 0.8f, 0.8f, true);
            BucketWeaponScript weapon = hit.AddComponent<BucketWeaponScript>();
            Set(weapon, "_basedamage", 1);
            Set(weapon, "anim", animator);
            Set(weapon, "boxCollider2D", new[] { hitBox });
            weapon.hitEffects = new[] { StrikeEffect("StrikeFX/BucketStrikeFX1") };
            weapon.hitSound = new[] { Sound("BucketHitSound") };
            weapon.destorySound = new[] { Sound("BucketBreakSound") };
            HitScript hitScript = hit.AddComponent<HitScript>();
            hitScript.targetScript = hit;
            hitScript.AttackTarget = EnemyHits;

            // BucketAmmo is given the same weapon twice, through its own field and through
            // baseWeaponScript, along with the root's body, box and animator.
            BucketAmmo ammo = bucket.AddComponent<BucketAmmo>();
            Set(ammo, "rigidbody2D", body);
            Set(ammo, "boxCollider2D", box);
            Set(ammo, "animator", animator);
            Set(ammo, "_bucketWeaponScript", weapon);
            ammo.baseWeaponScript = weapon;

            // This hurt box is what the player's hits strike on a falling bucket; it reports to
            // the owning owl and to the BucketAmmo above.
            GameObject hurt = Node("ThrownBucketHurt", bucket, Vector3.zero, EnemyHurtLayer);
            Box(hurt, 0.8f, 0.8f, true);
            CleanerOwlBucketHurtColliderScript bucketHurt = hurt.AddComponent<CleanerOwlBucketHurtColliderScript>();
            bucketHurt.attackTarget = PlayerHits;
            bucketHurt.cleanerOwl = owner;
            Set(bucketHurt, "bucketAmmo", ammo);
            return bucket;
        }

        // ---- the bull and the ramming bull ----

        private static GameObject BuildBull(string name, Vector3 position, bool ramming)
        {
            GameObject bull = Body(name, position, 3f, 2f, 0f);
            // Both kinds are held as CoworkerBull, so every Set below reaches the same fields on
            // either; the ramming kind only adds the eye light further down.
            CoworkerBull character = ramming ? bull.AddComponent<CoworkerBullY>() : bull.AddComponent<CoworkerBull>();
            // 40 health and a base move speed of 8; cowSpeed is set to the same 8 separately.
            CharacterValues(character, 40, 8f);
            Set(character, "cowSpeed", 8f);

            GameObject body = Node(name + "Body", bull, Vector3.zero);
            // The body, head and catch animators all receive the same BullStates names, so the
            // animation script can play one state on all three.
            Animator baseAnimator = Anim(body, "CoworkerBull", BullStates);
            SpriteRenderer bodySprite = Sprite(body, "CoworkerBull");
            CoworkerBullAttack bullAttack = body.AddComponent<CoworkerBullAttack>();
            Set(bullAttack, "character", character);
            Set(bullAttack, "stepSound", Sound("BullStepSound"));
            GameObject head = Node(name + "Head", bull, new Vector3(1.2f, 0.5f, 0f));
            Animator headAnimator = Anim(head, "CoworkerBullHead", BullStates);
            GameObject carry = Node(name + "Catch", bull, Vector3.zero);
            Animator catchAnimator = Anim(carry, "CoworkerBullCatch", BullStates);
            SpriteRenderer catchSprite = Sprite(carry, "CoworkerBull_Catch");
            // The catch sprite starts hidden. The animators field holds the two renderers, catch
            // first and body second.
            catchSprite.enabled = false;
            Set(character, "animators", new[] { catchSprite, bodySprite });

            CoworkerBullCharacterAnimationScript animation = bull.AddComponent<CoworkerBullCharacterAnimationScript>();
            Set(animation, "baseAnimator", baseAnimator);
            Set(animation, "headAnimator", headAnimator);
            Set(animation, "catchAnimator", catchAnimator);
            Set(animation, "character", character);

            Collider2D hurt = HurtBox(name + "Hurt", bull, character, 3f, 2f);
            GameObject wave = Node(name + "GuardWave", bull, new Vector3(1.6f, 0f, 0f));
            Anim(wave, "GuardWave", "None", "GuardWave");
            Set(hurt.gameObject.AddComponent<CoworkerBullHurtEffectScript>(), "waveEffect", wave.GetComponent<Animator>());
            GameObject bodyHit = HitBox(name + "BodyHit", bull, Vector3.zero, 3f, 2f, 1);
            // The dash box deals 2 against the body box's 1, reaches 0.5 further forward and 0.2
            // wider, and starts inactive. Both are listed as attack colliders.
            GameObject dashHit = HitBox(name + "DashHit", bull, new Vector3(0.5f, 0f, 0f), 3.2f, 2f, 2);
            dashHit.SetActive(false);
            Set(character, "hurtCollider2Ds", new[] { hurt });
            Set(character, "attackCollider2Ds", new[] { bodyHit.GetComponent<Collider2D>(), dashHit.GetComponent<Collider2D>() });

            // A trigger 1.5 wide, its centre 1.5 ahead of the bull, built inactive; its
            // CoworkerBullCatchArea points back at the bull, which holds it as catchArea.
            GameObject catchArea = Node(name + "CatchArea", bull, new Vector3(1.5f, 0f, 0f));
            Box(catchArea, 1.5f, 2f, true);
            Set(catchArea.AddComponent<CoworkerBullCatchArea>(), "coworkerBull", character);
            catchArea.SetActive(false);
            Set(character, "catchArea", catchArea);

            // The step sound rides on a holder that the bull detaches and keeps 0.56 above itself.
            GameObject stepHolder = Node(name + "StepHolder", bull, new Vector3(0f, 0.56f, 0f));
            // The looping step sound object is built inactive; the bull keeps it as bullStep.
            GameObject step = Node(name + "Step", stepHolder, Vector3.zero);
            AudioSource stepSource = step.AddComponent<AudioSource>();
            stepSource.clip = Clip("BullStep");
            stepSource.loop = true;
            step.SetActive(false);
            Set(character, "bullStep", step);

            GameObject barrier = Node(name + "SoundBarrier", bull, new Vector3(1.6f, 0f, 0f));
            SoundBarrierAnimatorCtroller barrierController = barrier.AddComponent<SoundBarrierAnimatorCtroller>();
            var barrierAnimators = new Animator[2];
            // Two animator layers stacked at the same spot. Each layer's check script points back
            // at the one controller, which holds both animators.
            for (int i = 0; i < 2; i++)
            {
                GameObject layer = Node(name + "SoundBarrier" + i, barrier, Vector3.zero);
                barrierAnimators[i] = Anim(layer, "SoundBarrier", "None", "SoundBarrier_Pre", "SoundBarrier", "SoundBarrier_Over");
                Set(layer.AddComponent<SoundBarrierAnimatorCheck>(), "soundBarrierAnimatorCtroller", barrierController);
            }
            Set(barrierController, "animators", barrierAnimators);
            character.soundBarrierAnimatorCtroller = barrierController;
            Set(character, "skidSound", Sound("BullSkidSound"));

            GameObject hair = Node(name + "Hair", bull, new Vector3(0f, 0.5f, 0f));
            hair.AddComponent<Rigidbody2D>().gravityScale = 1f;
            Bull_HairsScript hairs = hair.AddComponent<Bull_HairsScript>();
            // A mask containing only the ground layer, 1 << 3 = 8; the hair falls with gravity 1
            // and starts inactive until the bull uses dropHairObj.
            hairs.groundLayer = 1 << GroundLayer;
            Set(hairs, "anim", Anim(hair, "BullHair", "Hair"));
            Sprite(hair, "BullHair");
            hair.SetActive(false);
            Set(character, "dropHairObj", hair);

            GameObject zone = Node(name + "FindZone", bull, Vector3.zero);
            // A trigger 20 wide and 6 high, centred on the bull; the trigger script names the bull
            // as its finder, and the bull also keeps the box itself.
            BoxCollider2D zoneBox = Box(zone, 20f, 6f, true);
            Set(zone.AddComponent<FindTargetTriggerScript>(), "findTarget", bull);
            Set(character, "characterFindTargetTrigger", zoneBox);

            // Only CoworkerBullY gets the eye light, which is built inactive, and the ramming
            // sound.
            if (ramming)
            {
                GameObject eye = Node(name + "EyeLight", bull, new Vector3(1.3f, 0.6f, 0f));
                Anim(eye, "BullEyeLight", "EyeLight");
                CoworkerBullEyeLightAnimator eyeLight = eye.AddComponent<CoworkerBullEyeLightAnimator>();
                Set(eyeLight, "_eyelightSound", Sound("BullEyeLightSound"));
                Set(eyeLight, "coworkerBullY", character);
                eye.SetActive(false);
                Set(character, "_eyeLight", eye);
                Set(character, "_powerfulRammingSound", Sound("BullRammingSound"));
            }
            // The AI goes on last. AddComponent on an active object runs Awake at once, so by then
            // every field set above is already in place.
            bull.AddComponent<CoworkerBullCharacterAI>();
            return bull;
        }

        /// <summary>
        /// A single array passed to three Anim calls; each controller gets this same array
        /// instance.
        /// </summary>
        private static readonly string[] BullStates =
        {
            "Idle", "Idle_Hurt", "Run", "Run_Hurt", "SkidBack", "SkidFront", "SkidBack_Hurt", "SkidFront_Hurt",
            "Hurt", "Hurt_Hurt", "Strike", "Strike_Hurt", "Defeat", "HurtWhite",
        };

        // ---- the zombie pig and pig G ----

        private static GameObject BuildPig(string name, Vector3 position, bool dashing)
        {
            GameObject pig = Body(name, position, 1f, 1.6f, 0f);
            // With dashing set, the G subclass is added; the variable is typed as the base pig, so
            // the settings below apply to both.
            ZombieCoworkerPig character = dashing ? pig.AddComponent<ZombieCoworkerPigG>() : pig.AddComponent<ZombieCoworkerPig>();
            CharacterValues(character, 20, 2f);
            Set(character, "jumpRange", 4f);
            // Jump force 12 with a jump range of 4, on 20 health and speed 2.
            Set(character, "jumpForce", 12f);

            GameObject body = Node(name + "Body", pig, Vector3.zero);
            Animator animator = Anim(body, "ZombieCoworkerPig", PigStates);
            Sprite(body, "ZombieCoworkerPig");
            // The dashing pig's Attack2 goes into a ZombieCoworkerPigAttack1 variable, so it is
            // one of that type too and takes the same "character" field.
            ZombieCoworkerPigAttack1 attack = dashing ? body.AddComponent<ZombieCoworkerPigAttack2>() : body.AddComponent<ZombieCoworkerPigAttack1>();
            Set(attack, "character", character);
            ZombieCoworkerPigCharacterAnimationScript animation = pig.AddComponent<ZombieCoworkerPigCharacterAnimationScript>();
            Set(animation, "baseAnimator", animator);
            Set(animation, "character", character);

            Collider2D hurt = HurtBox(name + "Hurt", pig, character, 1f, 1.6f);
            // The hit box sits 0.8 ahead of the pig, 1.2 square, and deals 1.
            GameObject hit = HitBox(name + "Hit", pig, new Vector3(0.8f, 0f, 0f), 1.2f, 1.2f, 1);
            Set(character, "hurtCollider2Ds", new[] { hurt });
            Set(character, "attackCollider2Ds", new[] { hit.GetComponent<Collider2D>() });
            // The AI matches the character class added above: G with G, plain with plain.
            if (dashing)
            {
                pig.AddComponent<ZombieCoworkerPigCharacterAIG>();
            }
            else
            {
                pig.AddComponent<ZombieCoworkerPigCharacterAI>();
            }
            return pig;
        }

        /// <summary>
        /// Also used by the goat's animator in BuildGoat.
        /// </summary>
        private static readonly string[] PigStates =
        {
            "Idle", "Walk", "DWalk", "Attack_A1p", "Attack_A1p_1X", "Attack_A1", "Attack_A1d", "JumpUp", "JumpDown",
            "Hurt", "Defeat", "HurtWhite",
        };

        // ---- the zombie goat with its thrown props ----

        private static GameObject BuildGoat(Vector3 position)
        {
            GameObject goat = Body("Goat", position, 1f, 1.6f, 0f);
            // The same size, health and speed as a pig (1 by 1.6, 20, 2), but its own character
            // class.
            ZombieCoworkerGoat character = goat.AddComponent<ZombieCoworkerGoat>();
            CharacterValues(character, 20, 2f);
            // Only the two attack lists are created; the manager's other lists are left as they
            // are.
            character.characterItemManager = goat.AddComponent<CharacterItemManager>();
            // Its attack item lists, empty as the inspector leaves them: a prop in Precision mode reads them.
            Set(character.characterItemManager, "attackItem_multiplication", new System.Collections.Generic.List<BaseItem>());
            Set(character.characterItemManager, "attackItem_addition", new System.Collections.Generic.List<BaseItem>());

            GameObject body = Node("GoatBody", goat, Vector3.zero);
            Animator animator = Anim(body, "ZombieCoworkerGoat", PigStates);
            Sprite(body, "ZombieCoworkerGoat");
            // One throw event throws from every attack script on the body: a mug cup, a book and
            // a dumbbell, then a mug cup, a book and a durian.
            Set(body.AddComponent<ZombieCoworkerGoatAttack1>(), "getCharacterTarget", goat);
            Set(body.AddComponent<ZombieCoworkerGoatAttack2>(), "getCharacterTarget", goat);
            Set(body.AddComponent<ZombieCoworkerGoatAttack3>(), "getCharacterTarget", goat);
            // GetComponents of a base type also returns derived components, so this sets
            // "character" on each attack script on the body that is, or derives from,
            // ZombieCoworkerPigAttack1.
            foreach (ZombieCoworkerPigAttack1 attack in body.GetComponents<ZombieCoworkerPigAttack1>())
            {
                Set(attack, "character", character);
            }
            ZombieCoworkerGoatCharacterAnimationScript animation = goat.AddComponent<ZombieCoworkerGoatCharacterAnimationScript>();
            Set(animation, "baseAnimator", animator);
            Set(animation, "character", character);

            Collider2D hurt = HurtBox("GoatHurt", goat, character, 1f, 1.6f);
            Set(character, "hurtCollider2Ds", new[] { hurt });
            // No attack colliders; the goat does its harm through its thrown props.
            Set(character, "attackCollider2Ds", new Collider2D[0]);

            GameObject zone = Node("GoatFindZone", goat, Vector3.zero);
            // The goat sees 24 wide, 4 more than the bull's 20.
            Box(zone, 24f, 6f, true);
            Set(zone.AddComponent<FindTargetTriggerScript>(), "findTarget", goat);
            goat.AddComponent<ZombieCoworkerGoatCharacterAI>();
            return goat;
        }

        // ---- the enemy room ----

        private static GameObject BuildEnemyRoom(Vector3 centre, Vector3 size, params GameObject[] enemies)
        {
            // BuildRoom has already made the camera in this play room; the branch below only runs
            // when BuildEnemyRoom is used without one.
            ProCamera2D camera = Object.FindObjectOfType<ProCamera2D>();
            if (camera == null)
            {
                GameObject made = Node("Main Camera", null, new Vector3(0f, 0f, -10f));
                made.tag = "MainCamera";
                made.AddComponent<Camera>();
                camera = made.AddComponent<ProCamera2D>();
                GameObject player = GameObject.FindWithTag("Player");
                if (player != null)
                {
                    camera.AddCameraTarget(player.transform);
                }
            }
            // Reuses the numeric boundaries component if the camera already carries one, otherwise
            // adds it; the room script receives it.
            ProCamera2DNumericBoundaries numeric = camera.GetComponent<ProCamera2DNumericBoundaries>() ?? camera.gameObject.AddComponent<ProCamera2DNumericBoundaries>();

            GameObject room = Node("EnemyRoom", null, centre);
            // The trigger box is 1 by 1, so scaling the object by size (30, 8, 1) makes it 30 by 8
            // in the world, covering x 155 to 185 and y 0 to 8.
            room.transform.localScale = size;
            Box(room, 1f, 1f, true);
            var walls = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // The walls are unscaled, so they stand at centre.x ± (size.x / 2 + 0.5): 154.5
                // and 185.5, each 1 wide and 8 high, just outside the room. All are built inactive
                // and handed to the script.
                walls[i] = Node("EnemyRoomAirWall" + i, null, new Vector3(centre.x + (i == 0 ? -1f : 1f) * (size.x / 2f + 0.5f), centre.y, 0f), GroundLayer);
                Box(walls[i], 1f, size.y, false);
                walls[i].SetActive(false);
            }
            GameObject lockBoundaries = Node("EnemyRoomLockBoundaries", null, centre);
            GameObject resetBoundaries = Node("EnemyRoomResetBoundaries", null, centre);
            // The lock and reset boundaries are both tied to the same camera and both start
            // inactive; the script receives each.
            foreach (GameObject boundaries in new[] { lockBoundaries, resetBoundaries })
            {
                boundaries.AddComponent<ProCamera2DTriggerBoundaries>().ProCamera2D = camera;
                boundaries.SetActive(false);
            }

            EnemyRoom_ActiveAndClear_Base_Script script = room.AddComponent<EnemyRoom_ActiveAndClear_Base_Script>();
            // The list is a new copy of the params array, holding Pig and PigG.
            Set(script, "_enemys", new System.Collections.Generic.List<GameObject>(enemies));
            Set(script, "_targetProCamera2DNumericBoundaries", numeric);
            Set(script, "_targetLockBoundaries", lockBoundaries.GetComponent<ProCamera2DTriggerBoundaries>());
            Set(script, "_targetResetBoundaries", resetBoundaries.GetComponent<ProCamera2DTriggerBoundaries>());
            // Ordered top, bottom, left, right: 4 + 4 = 8, 4 - 4 = 0, 170 - 15 = 155, 170 + 15 =
            // 185.
            Set(script, "_boundariesPosition", new Vector4(centre.y + size.y / 2f, centre.y - size.y / 2f, centre.x - size.x / 2f, centre.x + size.x / 2f));
            Set(script, "_airWallGroup", walls);
            return room;
        }

        // ---- parts ----

        private static GameObject Node(string name, GameObject parent, Vector3 localPosition, int layer = 0)
        {
            // Unlike RoomThing, Node takes a local position and its own layer, Default unless one
            // is passed, instead of copying the parent's.
            var go = new GameObject(name) { layer = layer };
            if (parent != null)
            {
                // SetParent with worldPositionStays false, followed by localPosition, places the
                // child relative to its parent's position, scale and mirroring.
                go.transform.SetParent(parent.transform, false);
            }
            go.transform.localPosition = localPosition;
            return go;
        }

        private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>An enemy's root: a body that falls and stands on the ground, with its box.</summary>
        private static GameObject Body(string name, Vector3 position, float width, float height, float offsetY)
        {
            // Each root is on the enemy layer with a dynamic Rigidbody2D; gravity stays at its
            // default except where a builder changes it.
            GameObject go = Node(name, null, position, EnemyLayer);
            go.AddComponent<Rigidbody2D>();
            Box(go, width, height, false).offset = new Vector2(0f, offsetY);
            return go;
        }

        private static void CharacterValues(Character character, int healthPoint, float moveSpeed)
        {
            // Enemies test ground against the ground layer alone, not the platform or bull-panel
            // layers in the player's GroundMask.
            Set(character, "groundLayer", (LayerMask)(1 << GroundLayer));
            Set(character, "_healthPoint", healthPoint);
            Set(character, "_maxHealthPoint", healthPoint);
            Set(character, "baseMoveSpeed", moveSpeed);
            Set(character, "collider2Ds", new Collider2D[0]);
            // Placed standing on the ground (the owl is placed in the air).
            character.Ground = !(character is CleanerOwl);
            character.MovementState = CharacterStates.MovementStates.Idle;
        }

        /// <summary>The box that takes the player's hits for the character.</summary>
        private static Collider2D HurtBox(string name, GameObject owner, Character character, float width, float height)
        {
            // The box matches the size given by the builder, a trigger on the enemy hurt layer; it
            // takes Player hits and forwards them to the character.
            GameObject go = Node(name, owner, Vector3.zero, EnemyHurtLayer);
            BoxCollider2D box = Box(go, width, height, true);
            CharacterHurtScript hurt = go.AddComponent<CharacterHurtScript>();
            Set(hurt, "targetCharater", character);
            hurt.attackTarget = PlayerHits;
            return box;
        }

        /// <summary>An enemy's attack box: a HitScript whose damage comes from the weapon script beside it.</summary>
        private static GameObject HitBox(string name, GameObject owner, Vector3 localPosition, float width, float height, int damage)
        {
            // Trigger on the enemy hit layer; the weapon script is given an empty collider array,
            // so the box itself sits only on the GameObject next to the HitScript.
            GameObject go = Node(name, owner, localPosition, EnemyHitLayer);
            Box(go, width, height, true);
            NormalWeaponScript weapon = go.AddComponent<NormalWeaponScript>();
            Set(weapon, "_basedamage", damage);
            Set(weapon, "boxCollider2D", new BoxCollider2D[0]);
            weapon.hitEffects = new[] { StrikeEffect("StrikeFX/StrikeFX") };
            HitScript hit = go.AddComponent<HitScript>();
            hit.targetScript = go;
            hit.AttackTarget = EnemyHits;
            return go;
        }

        private static Animator Anim(GameObject go, string controller, params string[] states)
        {
            Animator animator = go.AddComponent<Animator>();
            var asset = new RuntimeAnimatorController { name = controller };
            Set(asset, "states", states);
            animator.runtimeAnimatorController = asset;
            return animator;
        }

        private static SpriteRenderer Sprite(GameObject go, string name)
        {
            // Each sprite comes from Blank under the given name.
            SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = Blank(name);
            return renderer;
        }

        /// <summary>
        /// A clip object carrying only a name; RoomSound instead creates sample data with
        /// AudioClip.Create.
        /// </summary>
        private static AudioClip Clip(string name) => new AudioClip { name = name };

        /// <summary>A sound object as SoundEffectManager plays it (kept under an inactive holder, as a prefab would be).</summary>
        private static GameObject Sound(string name)
        {
            // Transform.Find with a plain name searches only direct children, so a name asked for
            // twice, as "BucketBreakSound" is for the owl and its thrown bucket, returns the
            // object made the first time.
            Transform found = sounds.transform.Find(name);
            if (found != null)
            {
                return found.gameObject;
            }
            GameObject go = Node(name, sounds, Vector3.zero);
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = Clip(name);
            source.playOnAwake = false;
            return go;
        }

        /// <summary>A strike effect prefab (an Animator and a child "Light"), or a blank one where it is not shipped.</summary>
        private static GameObject StrikeEffect(string path)
        {
            // The `as` cast gives null when nothing loads at the path or the loaded asset is not a
            // GameObject.
            return Resources.Load(path) as GameObject;
        }
    }
}
