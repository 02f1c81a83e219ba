/*
 * Builds the game scene as the start builds it, then checks the state it reaches: the hangar after
 * five frames, or run initialisation with m_isInHangar false once the UI animator plays RunEnter.
 */
using Xunit;

namespace Tests
{
    public class GameStartTests : TestScene
    {
        [Fact]
        public void GameBuiltAsTheStartBuildsItIsInTheHangarAfterItsFirstFrames()
        {
            Game game = GameScene.Build();
            Frames(5);
            Assert.Equal(Game.GameState.Hangar, game.State);
        }

        [Fact]
        public void AGameStartedInTheRunEnterStateSetsUpTheRunUnderRunLighting()
        {
            Game game = GameScene.Build();
            UIController.Instance.Animator.Play("RunEnter");
            Frames(1);
            Assert.Equal(Game.GameState.InitialisingRun, game.State);
            Assert.False(Get<bool>(game.LightingSelector, "m_isInHangar"));
        }
    }
}
