using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BombTests : GameTest
    {
        [Fact]
        public void BombDetachedFromTheTailFliesWithItsSpeedAndBlastsOnceWhenItsTimerRunsOut()
        {
            // As a play scene has them: the audio manager, and the pool on the scene's manager,
            // filled in its Start.
            _ = AudioManager.Instance;
            GameManager manager = GameManager.Instance;
            manager._PoolManager = manager.gameObject.AddComponent<GameManager_Pool>();
            Engine.Step();

            // A tail segment, as its joint marks it, leaves the tail at 3 units/s with a 0.5 s fuse.
            Snake_Bomb bomb = manager._PoolManager.PooledBomb(new Vector2(1, 2), 1F, 1F);
            bomb._isAttached = true;
            bomb.TailDetach(3F, 0.5F);
            Assert.False(bomb._isAttached);

            // Each fixed step moves it speed × step along its up axis.
            Vector3 start = bomb.transform.position;
            RunUntil(() => bomb.transform.position != start, 3);
            Vector3 expected = bomb.transform.up * 3F * Time.fixedDeltaTime;
            Assert.Equal(expected.x, bomb.transform.position.x - start.x, 4);
            Assert.Equal(expected.y, bomb.transform.position.y - start.y, 4);
            Assert.Empty(Object.FindObjectsOfType<Snake_Blast>());

            // 0.5 s is 30 frames; the blast comes then, once, and the bomb goes back to the pool.
            RunUntil(() => Object.FindObjectsOfType<Snake_Blast>().Length > 0, 35);
            Assert.False(bomb._isActive);
            Engine.RunFrames(30);
            Assert.Single(Object.FindObjectsOfType<Snake_Blast>());
            Assert.False(bomb.gameObject.activeSelf);

            // The blast runs its 3 s sequence through and goes back to the pool too.
            RunUntil(() => Object.FindObjectsOfType<Snake_Blast>().Length == 0, 200);
        }
    }
}
