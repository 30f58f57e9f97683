using System.Collections;
using System.Collections.Generic;

namespace GALROVIA.Combat
{
    public static class ExtraDamageQueue
    {
        private class DamageEntry
        {
            public bool playerAttack;
            public int damage;
        }

        /// <summary>
        /// Entries are kept in insertion order; each keeps its side so mixed player and opponent
        /// damage resolves correctly.
        /// </summary>
        private static List<DamageEntry> damages = new List<DamageEntry>();

        public static void Add(bool playerAttack, int damage)
        {
            if (damage <= 0)
                return;

            damages.Add(new DamageEntry
            {
                playerAttack = playerAttack,
                damage = damage
            });
        }

        public static bool HasDamage()
        {
            return damages.Count > 0;
        }

        public static IEnumerator ResolveAll()
        {
            while (damages.Count > 0)
            {
                // The list is copied and cleared before resolving so that damage added while
                // resolving is picked up by the outer loop instead of changing the list being
                // enumerated.
                var batch =
                    new List<DamageEntry>(damages);

                damages.Clear();

                foreach (var entry in batch)
                {
                    yield return
                        ExtraDamageResolver.Resolve(
                            entry.playerAttack,
                            entry.damage);

                    yield return new UnityEngine.WaitForSeconds(0.1f);
                }
            }
        }
    }
}
