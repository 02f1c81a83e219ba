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
    }
}
