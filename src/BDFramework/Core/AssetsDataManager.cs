/*
 * Declares the asset categories as an enum whose values step by ten from NONE at zero, plus a
 * parameterless callback delegate.
 */
using BDFramework.Asset;
using BDFramework.Core;
using  BDFramework;
using FightGame;
using UnityEngine;

namespace BDFramework.Core
{
    public enum AssetTypeEnum
    {
        NONE = 0,
        AnimationAsset = 10,
        ConfigAsset = 20,
        MaterialAsset = 30,
        PrefabAsset = 40,
        SoundAsset = 50,
        SpriteAsset = 60,
        TextureAsset = 70,
        AtlasAsset = 80,
        NavmeshAsset = 90,
    }
}

namespace FightGame
{
    public delegate void AssetLoadCompled();

}
