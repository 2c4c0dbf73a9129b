/*
 * Spawns gameplay objects and returns their controlling component. Some objects are instantiated
 * from a prefab passed in. Projectiles, destroy effects, bombs and blasts come from the pool on
 * GameManager.Instance._PoolManager. Each pooled builder calls one setup method on what the pool
 * returned (SetTrail, EnemyDestroy, Detach or Blast) before returning it. The player projectile is
 * the one mixed case: it is a fresh prefab instance paired with a pooled trail.
 */
using UnityEngine;

namespace Util
{    
    public static class CreateObject
    {
        public static MoveTarget_Control MoveTarget(GameObject moveTarget, Vector2 position)
        {
            GameObject moveTargetObject = Object.Instantiate(moveTarget, position, Quaternion.identity);
            // GetComponent yields null if the prefab has no MoveTarget_Control, but the spawned
            // object stays in the scene either way.
            return moveTargetObject.GetComponent<MoveTarget_Control>();
        }

        public static Event_General Event(GameObject eventPrefab, Pillar_Control pillar)
        {
            // The event spawns at the pillar's position with no rotation.
            GameObject eventObject = Object.Instantiate(eventPrefab, pillar.transform.position, Quaternion.identity);
            Event_General eventGeneral = eventObject.GetComponent<Event_General>();
            // The pillar is attached and the event is marked active before it is returned, so
            // callers get it already tied to its pillar.
            eventGeneral._Pillar = pillar;
            eventGeneral._isActive = true;

            return eventGeneral;
        }

        public static Enemy_Projectile EnemyProjectile(bool isMissile, Vector2 position, Quaternion rotation)
        {
            Enemy_Projectile enemyProjectile = GameManager.Instance._PoolManager.PooledProjectile(isMissile, position, rotation);
            enemyProjectile.SetTrail();

            return enemyProjectile;
        }

        public static Enemy_Destroy EnemyDestroy(Vector2 position, float scale)
        {
            Enemy_Destroy enemyDestroy = GameManager.Instance._PoolManager.PooledDestroy(position, scale);
            // The pool receives the raw scale, but EnemyDestroy gets it clamped to at least 1 with
            // no upper bound: 0.4 becomes 1, while 2.5 stays 2.5.
            enemyDestroy.EnemyDestroy(Mathf.Clamp(scale, 1, Mathf.Infinity));

            return enemyDestroy;
        }

        public static Snake_Projectile PlayerProjectile(GameObject projectilePrefab, Vector2 position, Quaternion rotation, bool isSpecial)
        {
            GameObject projectileObject = Object.Instantiate(projectilePrefab, position, rotation);
            Snake_Projectile projectileControl = projectileObject.GetComponent<Snake_Projectile>();
            // The trail is taken from the pool at the spawn position and then handed the new
            // projectile object and 0.75f.
            projectileControl._Trail = GameManager.Instance._PoolManager.PooledTrail(position);
            projectileControl._Trail.Trail(projectileObject, 0.75f);
            projectileControl._isSpecial = isSpecial;

            return projectileControl;
        }

        public static Snake_Singularity PlayerSingularity(GameObject singularityPrefab, Vector2 position, Quaternion rotation)
        {
            GameObject singularityObject = Object.Instantiate(singularityPrefab, position, rotation);
            return singularityObject.GetComponent<Snake_Singularity>();
        }

        public static Snake_Bomb Bomb(Vector2 position, float bombSpeed, float blastRadius, float blastDamage)
        {
            Snake_Bomb bomb = GameManager.Instance._PoolManager.PooledBomb(position, blastRadius, blastDamage);
            bomb.Detach(bombSpeed);

            return bomb;
        }

        public static Snake_Bomb TimeBomb(Vector2 position, float bombSpeed, float blastTimer, float blastRadius)
        {
            // Unlike Bomb, which forwards blastDamage, this passes a fixed blast damage of 1 to
            // the pool, and the timer goes to Detach instead.
            Snake_Bomb bomb = GameManager.Instance._PoolManager.PooledBomb(position, blastRadius, 1);
            bomb.Detach(bombSpeed, blastTimer);

            return bomb;
        }

        public static Snake_Bomb TimeBomb(Vector2 position, float bombSpeed, float blastTimer, float blastRadius, float rotation)
        {
            Snake_Bomb bomb = GameManager.Instance._PoolManager.PooledBomb(position, blastRadius, 1);
            // This matches the overload above, except that the extra rotation value is also handed
            // to Detach.
            bomb.Detach(bombSpeed, blastTimer, rotation);

            return bomb;
        }

        public static Snake_Blast Blast(Vector2 position, float blastRadius, float blastDamage)
        {
            // The pool only places the explosion; radius and damage are applied afterwards through
            // Blast.
            Snake_Blast blast = GameManager.Instance._PoolManager.PooledExplosion(position);
            blast.Blast(blastRadius, blastDamage);

            return blast;
        }
    }
}
