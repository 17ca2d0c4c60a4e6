using System.IO;
using System.Linq;
using SolitaireGame;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCountsDownMakesAProfileAndASecondStartFindsTheProgress()
        {
            using (Game game = new Game())
            {
                game.Start(0.1f);
                Assert.Contains("LoadLastTime \"3\"", game.Screen);
                game.Run("wait 1");
                Assert.Contains("LoadLastTime \"2\"", game.Screen);
                game.Run("wait 8");
                Assert.False(LoadSceneCtrl.Instance.MaskLoad.activeSelf);
                Assert.Contains("Gold \"200\"", game.Screen);
                Assert.Equal(1, game.User.Level);
                game.User.Money = 345;
                game.Quit();
                Assert.True(File.Exists(Path.Combine(game.DataPath, "UserInfo.bin")));
                game.Start();
                Assert.Equal(345, game.User.Money);
                Assert.Equal(2, game.User.openAppNum);
                Assert.Contains("Gold \"345\"", game.Screen);
            }
        }

        [Fact]
        public void EveryScreenKeyOpensItsScreen()
        {
            using (Game game = new Game())
            {
                foreach (string key in game.UI._uiDicPre.Keys.Where(k => k != "GameInterval").ToList())
                {
                    game.UI.OpenUI(key, key == "UICtrlRateus" ? (object)OpenRate.Setting : null);
                    Assert.NotNull(game.Get<UICtrlBase>(key));
                }
                game.Run("wait 1");
            }
        }
    }
}
