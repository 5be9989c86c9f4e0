/*
 * Picks a random scene name; the int Range(0, 4) excludes 4, so only maps[0] to maps[3] are
 * returned.
 */
using UnityEngine;
using System;

namespace FightGame
{
    public static class RandomMap
    {
        public static string[] maps = new string[] { "Game_01", "Game_02", "Game_03", "Game_04", "Game_05", "Game_06" };




        public static string GetRandomMap()
        {
            var map = UnityEngine.Random.Range(0, 4);
            return maps[map];
        }

    }


}
