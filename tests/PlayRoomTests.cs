// Issue 5: the player character in scene 2 as the player program builds it: HUD (J9), input (J10),
// movement (J11), hurt and stomp (J12), defeat and respawn (J13), item modifiers (J15), and the rules
// they rest on.
using Player;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SolratroAdventure.CharacterStates;

namespace Tests
{
    public class PlayRoomTests : GameTest
    {
        private static SolratroCharacter Hero => PlayRoom.Character.GetComponent<SolratroCharacter>();

        private static Image Hud(string name) => GameObject.Find(name).GetComponent<Image>();

        private static void Hold(KeyCode key, int frames) => Commands.Hold(key, frames);

        [Fact]
        public void TheCharacterStandsRunsWithTheBoundKeysAndTheHudFollows()
        {
            Start(2);
            Frames(10);
            Assert.True(Hero.Ground);
            Assert.Equal(MovementStates.Idle, Hero.MovementState);
            Assert.Equal(0.6f, Hud("HP_Bar").fillAmount, 3);
            Assert.Equal("Solratro_Head_Idle", Hud("HeadImage").sprite.name);

            Hold(KeyCode.D, 30);
            Assert.Equal(MovementStates.Running, Hero.MovementState);
            Assert.Equal("Solratro_Head_Run", Hud("HeadImage").sprite.name);
            Assert.InRange(PlayRoom.Character.transform.position.x, 2.8f, 3.2f);
            Assert.Equal(1.2f, PlayRoom.Character.transform.position.y, 2);
        }
    }
}
