using KillCockroach;
using Microsoft.Xna.Framework;
using Xunit;

namespace KillCockroach.Tests
{
    public class JobTests
    {
        [Fact]
        public void StartShowsTheTitleWithItsBugsAndButtons()
        {
            Phone phone = new Phone();
            {
                Assert.Equal(0, phone.Status);
                Assert.Equal(2, Phone.Get<Actor[]>(phone.Game, "mTitleActor").Length);
                Assert.Equal(new Rectangle(280, 320, 240, 80), Phone.Get<Rectangle>(phone.Game, "mTitleBtnRect"));
            }
        }

        [Fact]
        public void PlayStartsLevelZero()
        {
            Phone phone = new Phone();
            {
                phone.Tap(400, 360);
                Assert.Equal(1, phone.Status);
                Assert.Equal(0, phone.Game.mLevel);
            }
        }
    }
}
