#!/usr/bin/env python3
"""Generates the 17 config tables the game loads with
Resources.Load<TextAsset>("GameConfigData/" + file).bytes (BDFramework/Core/GameConfig.cs,
FightGame/Tables.cs), writing src/Resources/GameConfigData/velsaria_tb*.bytes.

Run from the repository root:   python3 tools/make_tables.py

Encoding (what stubs/Bright ByteBuf reads), all little-endian:
  ReadSize / ReadInt  int32          ReadFloat  float32 (IEEE-754)
  ReadString          int32 byte count, then that many UTF-8 bytes
  ReadUnityVector3    3 x float32 (x, y, z)
  list field [X]      int32 count, then count x X
A map table is int32 row count followed by the rows; a "one" table (TbSystermSet, TbUIParam) is
the count 1 followed by one row. A row is its fields in the order the row class's constructor reads
them (FightGame/VelsaRia/*.cs). Field rules and the reasons for the values: the team's tables.md.
"""
import os
import struct

# Field layouts, in constructor read order. I int, F float, S string, V vector3, [I]/[V] lists.
LAYOUTS = {
    "ai": "Id:I Name:S Movespeed:F Life:F Liferegen:F Attack:F Attackspeed:F Dizzinesscd:F "
          "Controlcd:F Attackdistance:F",
    "good": "Id:I Name:S Dec:S Price:I Icon:I",
    "stage": "Id:I Name:S Scenename:S Spownainum:I Propitem:S Stagewin:I Stagelose:I Pointwin:I "
             "Xpwin:I Boxkeyget:I AIList:[I] Lifemod:I Liferegenmod:I Attackmod:I",
    "systermset": "UnlockEquipSysLevel:I UnlockMailSysLevel:I SystermFrameFps:I PlayerMoveSpeed:F "
                  "CameraKuozhang01:F CameraKuozhang02:F CameraShakeTime:F CameraShakeRandonArea:F",
    "uiparam": " ".join(n + ":F" for n in (
        "BoomFly AFtBoom FlyToPlayer UPScore BeforeScaleBig ScaleBigPlayer BeforeUpRank UpRank "
        "BeforeScaleSmall ScaleSmallPlayer BoomCount Hight Width ScaleMultiple Width1 Height1 "
        "WidthScale1 HeightScale1 WidthScale2 HeightScale2").split()),
    "scene": "Id:I Name:S Playerspownpoint:[V] Camerapos:V Camerarot:V Randomrang:F "
             "Monsterspownpoint:[V] Trappos:V",
    "weapon": "Id:I Name:S Prefabname:S Dec:S Attackpower:I Attackrange:F Quality:I Shard:I "
              "Cost:I Rotation:V",
    "playeratt": "Level:I Cost:I Vit:I Vitregen:I Attackpower:I",
    "dailypurchase": "Count:I Price:S Discount:S",
    "skin": "Id:I Name:S Prefabname:S Dec:S Quality:I Shard:I Shardid:I Rotation:V Scale:V "
            "BoxScale:V",
    "chest": "Id:I Set:I Item:S Num:I Desc:S ChanceMin:I ChanceMax:I Chance:F",
    "rank": "Rank:I Score:I",
    "level": "Level:I Xprequire:I Xprequireperlevel:I",
    "effect": "Id:I Prefabname:S Worldorlocal:I Pos:V Qua:V Scale:V Loop:I Dua:F",
    "saidao": "Id:I Name:S Height:F Width:F Imagefactor:F Boxheight:F Speed:F Speed2:F Speed3:F "
              "Frameheight1:F Frameheight2:F Frameheight3:F Eatexp:I Leveluprequire:I Prefabname:S",
    "gailv": "Id:I " + " ".join("Lv%d:I" % k for k in range(1, 13)),
    "gailvchi": "Id:I PoolA:I TimesA:I PoolB:I TimesB:I",
}
ONE_ROW = {"systermset", "uiparam"}
ZERO3 = (0.0, 0.0, 0.0)

# Tables nothing in the game reads: empty (count 0).
AI, GOOD, SCENE, PLAYERATT, LEVEL = [], [], [], [], []

# TbStage: GameConfig.Init calls Get(i) for i = 0..Count-1, a new save is on stage 0; a won stage
# 0 (UpdateNextStage(true)) makes stage 1 current.
STAGE = [dict(Id=i, Name="Stage%d" % i, Scenename="Game_0%d" % (i + 1), Spownainum=5 + i,
              Propitem="", Stagewin=0, Stagelose=0, Pointwin=0, Xpwin=0, Boxkeyget=0, AIList=[],
              Lifemod=0, Liferegenmod=0, Attackmod=0) for i in range(2)]

# TbSystermSet (one row): camera z at level 5 and 9 (must be < 210, 02 < 01 < start z),
# shake on life loss. Same as the code's own fallbacks.
SYSTERMSET = [dict(UnlockEquipSysLevel=0, UnlockMailSysLevel=0, SystermFrameFps=60,
                   PlayerMoveSpeed=0.0, CameraKuozhang01=-150.0, CameraKuozhang02=-200.0,
                   CameraShakeTime=0.3, CameraShakeRandonArea=0.8)]

# TbUIParam (one row): Scale.cs reads Width1/Height1, the two scale pairs, BoomFly, FlyToPlayer.
UIPARAM = [dict({n: 0.0 for n, _ in (f.split(":") for f in LAYOUTS["uiparam"].split())},
                BoomFly=0.3, FlyToPlayer=0.3, Width1=100.0, Height1=100.0,
                WidthScale1=1.2, HeightScale1=1.2, WidthScale2=1.0, HeightScale2=1.0)]

# TbWeapon: 1001 is owned and equipped by a new save; 1002 is buyable with the starting 20000.
# Prefabname must be an entry of the PrefabAsset collection.
WEAPON = [
    dict(Id=1001, Name="Default", Prefabname="Weapon_1001", Dec="", Attackpower=10,
         Attackrange=1.0, Quality=1, Shard=0, Cost=0, Rotation=ZERO3),
    dict(Id=1002, Name="Weapon2", Prefabname="Weapon_1002", Dec="", Attackpower=20,
         Attackrange=1.5, Quality=2, Shard=0, Cost=1000, Rotation=ZERO3),
]

# TbDailyPurchase: Count exactly 1..5 (ShopUI caps at the row count, LuckyDraw_3 at 5);
# Price is int.Parse'd.
DAILYPURCHASE = [dict(Count=c, Price=str(100 * c), Discount="0") for c in range(1, 6)]

# TbSkin: 1001 owned and equipped by a new save; 1002 comes from chest shards
# (Shardid = Id = chest Item). Shard = shards needed (> 0). Prefabname in PrefabAsset, unique.
SKIN = [
    dict(Id=1001, Name="Default", Prefabname="Skin_1001", Dec="", Quality=1, Shard=10,
         Shardid=1001, Rotation=ZERO3, Scale=(100.0,) * 3, BoxScale=(100.0,) * 3),
    dict(Id=1002, Name="Skin2", Prefabname="Skin_1002", Dec="", Quality=2, Shard=10,
         Shardid=1002, Rotation=ZERO3, Scale=(100.0,) * 3, BoxScale=(100.0,) * 3),
]

# TbChest: rolls are 1..10000. Set 1 (LuckyDraw_3) and Set 2 (LuckyDraw_9) each partition it;
# every Set 2 row comes after every Set 1 row. Item "1" (< 100) = gold, "1002" = shards of skin 1002.
CHEST = [
    dict(Id=1, Set=1, Item="1", Num=200, Desc="gold", ChanceMin=1, ChanceMax=5000, Chance=0.5),
    dict(Id=2, Set=1, Item="1002", Num=5, Desc="skin 1002 shard", ChanceMin=5001,
         ChanceMax=10000, Chance=0.5),
    dict(Id=3, Set=2, Item="1", Num=300, Desc="gold", ChanceMin=1, ChanceMax=5000, Chance=0.5),
    dict(Id=4, Set=2, Item="1002", Num=5, Desc="skin 1002 shard", ChanceMin=5001,
         ChanceMax=10000, Chance=0.5),
]

# TbRank: Rank = row index + 1, scores non-increasing, trailing zero run starts at rank 10 and has
# 6 rows (the archives read indexes 4..14); ranks 1..5 unreachable, 9..6 need 100/300/600/1000.
RANK = [dict(Rank=i + 1, Score=s) for i, s in enumerate(
    [500000000, 400000000, 300000000, 200000000, 100000000, 1000, 600, 300, 100] + [0] * 6)]

# TbEffect: only GameEffect.Play reads the rows, and nothing calls it; a Prefabname missing from
# PrefabAsset is only logged. Worldorlocal 0 = world position, Dua = lifetime in seconds.
EFFECT = [
    dict(Id=1, Prefabname="Eff_Eat", Worldorlocal=1, Pos=ZERO3, Qua=ZERO3, Scale=(1.0,) * 3,
         Loop=0, Dua=1.0),
    dict(Id=2, Prefabname="Eff_Upgrade", Worldorlocal=0, Pos=(0.0, 2.0, 0.0), Qua=(0.0, 0.0, 90.0),
         Scale=(2.0,) * 3, Loop=0, Dua=2.0),
]

# TbSaiDao: creature level k = 1..12 in file order. Height > 0 and below the field height;
# Speed 30 moves 0.5 per 1/60 s frame, so a creature always passes within 0.25 (< 0.3) of its end
# point; Eatexp 5 and requirements 10*(k-1) mean two meals per level. Prefabname = enemy sprite
# folder Resources/Art/Texture/Enemy/<name>.
SPRITES = ["BugQueen", "CaveCaterpillar", "Crawler", "jiachong", "Larva", "mayi", "MeatBug",
           "piaochong", "PurpleScarab", "Scarab", "xiezi", "zhizhu"]
SAIDAO = []
for k, sprite in enumerate(SPRITES, 1):
    h = 12.0 + 3 * k
    SAIDAO.append(dict(Id=k, Name="Lv%d" % k, Height=h, Width=h, Imagefactor=1.0, Boxheight=h,
                       Speed=30.0, Speed2=0.0, Speed3=0.0, Frameheight1=h / 2,
                       Frameheight2=h / 2, Frameheight3=h / 2, Eatexp=5,
                       Leveluprequire=10 * (k - 1), Prefabname=sprite))

# TbGailv: pool k always yields level k (weight 99 of the 1..99 roll).
GAILV = [dict({"Id": k}, **{"Lv%d" % j: (99 if j == k else 0) for j in range(1, 13)})
         for k in range(1, 13)]

# TbGailvchi: one row per player level L: each wave spawns 2 level-L (edible) and 1 level-L+1
# (harmful) creatures; at 12 all are edible.
GAILVCHI = [dict(Id=L, PoolA=L, TimesA=2, PoolB=min(L + 1, 12), TimesB=1) for L in range(1, 13)]

TABLES = [("ai", AI), ("good", GOOD), ("stage", STAGE), ("systermset", SYSTERMSET),
          ("uiparam", UIPARAM), ("scene", SCENE), ("weapon", WEAPON), ("playeratt", PLAYERATT),
          ("dailypurchase", DAILYPURCHASE), ("skin", SKIN), ("chest", CHEST), ("rank", RANK),
          ("level", LEVEL), ("effect", EFFECT), ("saidao", SAIDAO), ("gailv", GAILV),
          ("gailvchi", GAILVCHI)]


def enc(kind, v):
    if kind.startswith("["):
        return struct.pack("<i", len(v)) + b"".join(enc(kind[1:-1], x) for x in v)
    if kind == "I":
        return struct.pack("<i", v)
    if kind == "F":
        return struct.pack("<f", v)
    if kind == "V":
        return struct.pack("<3f", *v)
    b = v.encode("utf-8")  # S
    return struct.pack("<i", len(b)) + b


def main():
    out = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "Resources",
                       "GameConfigData")
    os.makedirs(out, exist_ok=True)
    for name, rows in TABLES:
        fields = [f.split(":") for f in LAYOUTS[name].split()]
        assert name not in ONE_ROW or len(rows) == 1, name
        data = struct.pack("<i", len(rows))
        for row in rows:
            assert set(row) == {n for n, _ in fields}, (name, set(row) ^ {n for n, _ in fields})
            data += b"".join(enc(kind, row[n]) for n, kind in fields)
        with open(os.path.join(out, "velsaria_tb%s.bytes" % name), "wb") as f:
            f.write(data)
        print("velsaria_tb%s.bytes: %d rows, %d bytes" % (name, len(rows), len(data)))


if __name__ == "__main__":
    main()
