/*
 * Keeps a list of ParticleUnit components keyed by unitName plus subIndex, and lets callers play,
 * stop or query an effect by that key. Units register themselves through Init. A unit marked
 * isUnique first evicts every registered unit with the same key and destroys their GameObjects
 * immediately. Lookups scan in registration order and return the first match, so with several
 * non-unique units under one key, Play, Stop and IsPlaying only reach the earliest. Delete drops a
 * single instance when it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dravinix
{
    public class ParticleControllerUtil : Singleton<ParticleControllerUtil>
    {
        private List<ParticleUnit> list = new List<ParticleUnit>();


        public bool IsPlaying(string name, int index = 0)
        {
            ParticleUnit unit = GetUnit(name, index);
            if (unit)
                return unit.IsPlaying;
            // An unregistered key reads as not playing rather than failing.
            return false;
        }

        public bool Init(ParticleUnit unit)
        {
            if (!unit)
                return false;
            // Eviction happens before Add, so the new unit is never matched against itself.
            if (unit.isUnique)
                ClearAllSameUnit(unit);
            list.Add(unit);
            return true;
        }

        public void ClearAllSameUnit(ParticleUnit unit)
        {
            int index = unit.subIndex;
            string name = unit.unitName;

            for (int i = 0; i < list.Count; i++)
            {
                ParticleUnit item = list[i];
                if (name.Equals(item.unitName) && item.subIndex == index)
                {
                    list.RemoveAt(i);
                    GameObject.DestroyImmediate(item.gameObject);
                    // Stepping back re-checks the slot that RemoveAt shifted the next element
                    // into; without it, the second of two adjacent matches would be left behind.
                    i--;
                }
            }
        }

        /// <summary>
        /// Removes the passed unit itself, leaving other units with the same key registered.
        /// </summary>
        public bool Delete(ParticleUnit unit)
        {
            if (list.Remove(unit))
            {
                return true;
            }
            return false;
        }

        public bool Play(string name, int index = 0)
        {
            ParticleUnit unit = GetUnit(name, index);
            if (unit)
            {
                unit.Play();
                return true;
            }

            return false;
        }

        public bool Stop(string name, int index = 0)
        {
            ParticleUnit unit = GetUnit(name, index);
            if (unit)
            {
                unit.Stop();
                return true;
            }
            return false;
        }


        private ParticleUnit GetUnit(string name, int index = 0)
        {
            int cnt = list.Count;
            for (int i = 0; i < cnt; i++)
            {
                ParticleUnit unit = list[i];
                if (name.Equals(unit.unitName) && unit.subIndex == index)
                {
                    return list[i];
                }
            }

            return null;
        }
    }
}
