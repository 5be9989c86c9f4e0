/*
 * Runs a three-box chest draw screen. On every enable after the first, RefreshUI resets the timers
 * and buttons, raises the player's capped luck count, and compares gold with the table price to
 * show either the purchase or the video button. It then draws and reveals rewards at once. Lucky
 * rolls numbers against TbChest chance ranges, credits gold or goods to the PlayerArchive and
 * queues item ids in ShowUI; Show consumes that queue to spawn reward visuals into the OpenBox
 * slots and then clears it. extract repeats a draw after a half-second delay, charging gold when
 * the player can pay, and spawned visuals are kept in Models so extract and RemoveUi can destroy
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BDFramework;
using BDFramework.Asset;
using BDFramework.Core;
using UnityEngine.UI;
using DG.Tweening;
using FightGame;

public class LuckyDraw_3:MonoBehaviour
{
	// 下一关
	public GameObject NextBtn;

	// 购买按钮
	public GameObject PurchaseBtn;

	// 视频按钮
	public GameObject VideoBtn;

	// 玩家金币数量
	public Text m_Gold;

	// 初始化
	private bool IsFirstShowBol;

	// 控制每次单机获取的数量
	public List<int> ShowUI;

	// 动态获取 建的背景
	public List<GameObject> GO;

	// 动态获取道具框
	public List<GameObject> OpenBoxs;

	// 获取道具皮肤
	public List<GameObject> Models;

	// 下一关 计时器
	public float time =0;

	/// <summary>
	/// Parent that must contain children named Box0 to Box2 (closed chests) and OpenBox0 to
	/// OpenBox2 (reveal slots); RefreshUI looks them up by those names.
	/// </summary>
	public GameObject Items;

	public GameObject CoverFigure;

	/// <summary>
	/// Template cloned under an OpenBox slot's Model child for each gold reward; the clone is
	/// activated after cloning.
	/// </summary>
	public GameObject GoldIcon;

	//视频开关
	public bool IsOpen = false;

	//延迟时间
	private float ClickTime = 0;

	//是否点击
	private bool IsClick = false;

	/// <summary>
	/// Init runs once per component lifetime, before the first OnEnable, so the button listeners
	/// are added only once.
	/// </summary>
	private void Awake()
	{
		Init();
	}

	void OnEnable()
	{
		// The first enable follows Awake directly and only clears the flag, so RefreshUI and its
		// draw run on every later enable but not on the first.
		if (IsFirstShowBol)
		{
			IsFirstShowBol=!IsFirstShowBol;
		}
		else
		{
			if (!IsFirstShowBol)
			{
				RefreshUI();
			}
		}
	}

	/// <summary>
	/// Destroys the reward visuals spawned by Show so the next opening starts with empty slots.
	/// </summary>
	void OnDisable()
	{
		RemoveUi();
	}

	void Start()
	{
	}
	// Update is called once per frame
	void Update()
	{
		// Timing restarts with each RefreshUI, so the next button shows 5 seconds after opening.
		time += Time.deltaTime;
		if (time >= 5f)
		{
			NextBtn.SetActive(true);
		}

		// After OnClick both buttons stay non-interactive for just over 0.5 s; the Button
		// components are disabled rather than the GameObjects, so the buttons stay visible.
		if (IsClick)
		{
			ClickTime += Time.deltaTime;
			if (ClickTime > 0.5f)
			{
				ClickTime = 0;
				PurchaseBtn.GetComponent<Button>().enabled = true;
				VideoBtn.GetComponent<Button>().enabled = true;
				IsClick = false;
			}
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		IsFirstShowBol = true;
		// 音乐
		//现获取archive存档
		var playerArchive = Archive.I.GetArchive<PlayerArchive>();
		// Applies the stored sound setting when the panel is created; RefreshUI repeats this on
		// each opening.
		Sound.I.MuteGameSound(playerArchive.m_PlayerData.PlayerSetSound);

		// Here both buttons only trigger the shared half-second lockout.
		PurchaseBtn.GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClick();
		});

		VideoBtn.GetComponent<Button>().onClick.AddListener(() =>
		{
			OnClick();
		});

	}

	/// <summary>
	/// 点击购买
	/// </summary>
	public void OnClick()
	{
		// Sets the flag that Update polls; disabling the Button components blocks double taps
		// until Update turns them back on.
		IsClick = true;
		PurchaseBtn.GetComponent<Button>().enabled = false;
		VideoBtn.GetComponent<Button>().enabled = false;
	}

	/// <summary>
	/// 刷新UI
	/// </summary>
	public void RefreshUI()
	{
		// The timers and lockout are reset so the next button waits a full 5 s from this opening.
		ClickTime = 0;
		time = 0;
		IsClick = false;
		// GO is rebuilt from scratch on each opening; entries 0 to 2 are the closed-chest images
		// that Show later hides.
		GO = new List<GameObject>();
		//下一关
		NextBtn.SetActive(false);
		//购买按钮
		VideoBtn.SetActive(false);
		PurchaseBtn.SetActive(false);

		// 音乐
		//现获取archive存档
		var playerArchive = Archive.I.GetArchive<PlayerArchive>();
		Sound.I.MuteGameSound(playerArchive.m_PlayerData.PlayerSetSound);

		for (int i = 0; i < 3; i++)
		{
			GO.Add(Items.transform.Find("Box"+i).gameObject);
			// The Shop_Box sprite is looked up and cloned for every box; if no entry has that
			// name, FirstOrDefault returns null and reading SpriteOb throws.
			var boxSprite = Assett.I.GetAsset<SpriteAsset>("SpriteAsset").m_Assets.Where(x => x.m_SpriteName.Equals("Shop_Box")).FirstOrDefault().SpriteOb;
			Sprite s= Instantiate(boxSprite);
			GO[i].GetComponent<Image>().sprite = s;
			GO[i].SetActive(true);
		}

		for (int i = 0; i < 3; i++)
		{
			// Slots are found by name and hidden until Show reveals the ones that received a
			// reward.
			OpenBoxs.Add(Items.transform.Find("OpenBox" + i).gameObject);
			OpenBoxs[i].SetActive(false);
		}

		m_Gold.text = playerArchive.m_PlayerData.PlayGoldNum.ToString();

		Tables tables = Config.I.GameTables;

		//获取打开宝箱次数
		int PurchasePrice = 0 ;
		// Each opening counts as one more draw, clamped at 5: 4 becomes 5 and 5 stays 5, so from
		// then on the Count 5 price row keeps applying.
		playerArchive.m_PlayerData.PlayerLuckCount++;
		if (playerArchive.m_PlayerData.PlayerLuckCount >= 5)
		{
			playerArchive.m_PlayerData.PlayerLuckCount = 5;
		}
		// If no row matches the count, PurchasePrice stays 0, so any gold total passes the check
		// below and the purchase button is shown.
		for (int i = 0; i < tables.TbDailyPurchase.DataList.Count; i++)
		{
			// There is no break here, so if several rows share the count, the last one sets both
			// the price and the label.
			if (playerArchive.m_PlayerData.PlayerLuckCount == tables.TbDailyPurchase.DataList[i].Count)
			{
				PurchasePrice = int.Parse(tables.TbDailyPurchase.DataList[i].Price);
				PurchaseBtn.transform.Find("Text").GetComponent<Text>().text = tables.TbDailyPurchase.DataList[i].Price;
			}
		}

		// Gold equal to the price is enough; otherwise the video button replaces the purchase
		// button.
		if (playerArchive.m_PlayerData.PlayGoldNum >= PurchasePrice)
		{
			PurchaseBtn.SetActive(true);
			VideoBtn.SetActive(false);
		}
		else
		{
			VideoBtn.SetActive(true);
			PurchaseBtn.SetActive(false);
		}

		// A draw happens as soon as the panel opens, before any button is pressed, and its rewards
		// are already credited.
		Lucky();
		Show();
	}

	/// <summary>
	/// slot机 抽取
	/// </summary>
	public void extract()
	{
		// Resets all three slots to the closed look, with the pieces icon back on, before the
		// delayed redraw.
		for (int i = 0; i < 3; i++)
		{
			GO[i].SetActive(true);
			OpenBoxs[i].SetActive(false);
			OpenBoxs[i].transform.Find("PiecesIcon").gameObject.SetActive(true);
		}

		if (Models == null)
		{
			return;
		}

		//清掉之前的
		for (int i = 0; i < Models.Count; i++)
		{
			// Visuals from the previous draw are destroyed so the new ones do not stack in the
			// same Model slots.
			Destroy(Models[i].gameObject);
		}
		Models.Clear();

		Tables tables = Config.I.GameTables;
		//现获取archive存档
		var playerArchive = Archive.I.GetArchive<PlayerArchive>();

		//获取打开宝箱次数
		int PurchasePrice = 0;
		// Here the first row matching the current count sets the price, whereas RefreshUI keeps
		// the last match.
		for (int i = 0; i < tables.TbDailyPurchase.DataList.Count; i++)
		{
			if (playerArchive.m_PlayerData.PlayerLuckCount == tables.TbDailyPurchase.DataList[i].Count)
			{
				PurchasePrice = int.Parse(tables.TbDailyPurchase.DataList[i].Price);
				break;
			}
		}

		// Gold is deducted only when it covers the price; the delayed draw starts in either
		// branch.
		if (playerArchive.m_PlayerData.PlayGoldNum >= PurchasePrice)
		{
			playerArchive.m_PlayerData.PlayGoldNum -=PurchasePrice;
			m_Gold.text = playerArchive.m_PlayerData.PlayGoldNum.ToString();
			StartCoroutine(LuckyAndShow());
		}
		else
		{
			StartCoroutine(LuckyAndShow());
		}
	}

	/// <summary>
	/// 总抽取UI的方法
	/// </summary>
	/// <returns></returns>
	IEnumerator LuckyAndShow()
	{
		// The half-second wait leaves the closed boxes visible before Lucky and Show reveal the
		// new rewards.
		yield return new WaitForSeconds(0.5f);
		Lucky();
		Show();
		//现获取archive存档
		var playerArchive = Archive.I.GetArchive<PlayerArchive>();
		Tables tables = Config.I.GameTables;
		//获取打开宝箱次数
		int PurchasePrice = 0;

		// The price for the following draw uses the count after this draw, clamped at 5 as in
		// RefreshUI.
		playerArchive.m_PlayerData.PlayerLuckCount++;
		if (playerArchive.m_PlayerData.PlayerLuckCount >= 5)
		{
			playerArchive.m_PlayerData.PlayerLuckCount = 5;
		}
		for (int i = 0; i < tables.TbDailyPurchase.DataList.Count; i++)
		{
			if (playerArchive.m_PlayerData.PlayerLuckCount == tables.TbDailyPurchase.DataList[i].Count)
			{
				PurchasePrice = int.Parse(tables.TbDailyPurchase.DataList[i].Price);

				// Only the first matching row is used; if none matches, both buttons keep their
				// earlier visibility, and the price label changes only when the purchase button is
				// shown.
				if (playerArchive.m_PlayerData.PlayGoldNum >= PurchasePrice)
				{
					PurchaseBtn.SetActive(true);
					VideoBtn.SetActive(false);
					PurchaseBtn.transform.Find("Text").GetComponent<Text>().text = tables.TbDailyPurchase.DataList[i].Price;
					break;
				}
				else
				{
					PurchaseBtn.SetActive(false);
					VideoBtn.SetActive(true);
					break;
				}
			}
		}
	}

	/// <summary>
	///下一关按钮
	/// </summary>
	public void Next()
	{
		// Marks a UI click in GameState, then swaps this panel for the shop panel.
		GameState.m_ClickUI = ClickUI.CLICK;
		UI.I.CloseUI(UIName.LuckyDraw_3);
		UI.I.ShowUI(UIName.ShopUI);
	}

	/// <summary>
	/// Lucky 抽取方法
	/// </summary>
	public void Lucky()
	{
		// Random.Range with int bounds excludes the upper bound, so each of the three rolls is 1
		// to 10000 inclusive.
		List<int> RandomNum = new List<int>();
		Tables tables = Config.I.GameTables;
		//现获取archive存档
		var playerArchive = Archive.I.GetArchive<PlayerArchive>();

		//随机出三个数放在list中
		for (int i = 0; i < 3; i++)
		{
			int num = Random.Range(1, 10001);
			RandomNum.Add(num);
		}

		bool isGoods;

		// isGoods is true only when the inventory starts empty; it lets the first goods reward be
		// appended without a search.
		if (playerArchive.m_PlayerData.Goods.Count == 0)
		{
			isGoods = true;
		}
		else
		{
			isGoods = false;
		}

		//随机的数字与抽取相同的话 加入id
		for (int i = 0; i < RandomNum.Count; i++)
		{
			for (int j = 0; j < tables.TbChest.DataList.Count; j++)
			{
				// Only Set 1 rows belong to this draw, and both range ends are inclusive: a roll
				// of 4321 matches a row with ChanceMin 4001 and ChanceMax 5000. A roll covered by
				// no row gives nothing, and a roll covered by several rows gives each of them.
				if (RandomNum[i] >= tables.TbChest.DataList[j].ChanceMin && RandomNum[i] <= tables.TbChest.DataList[j].ChanceMax &&
				    tables.TbChest.DataList[j].Set==1)
				{
					int itemid = int.Parse(tables.TbChest.DataList[j].Item);
					// Ids below 100 are treated as gold and added to the gold total; larger ids
					// are goods stored per GoodsId.
					if (itemid < 100)
					{
						playerArchive.m_PlayerData.PlayGoldNum += tables.TbChest.DataList[j].Num;
						m_Gold.text = playerArchive.m_PlayerData.PlayGoldNum.ToString();
					}
					else
					{
						if (isGoods)
						{
							GoodsData duixiang = new GoodsData();
							duixiang.GoodsId = itemid;
							duixiang.Count = tables.TbChest.DataList[j].Num;
							playerArchive.m_PlayerData.Goods.Add(duixiang);
							isGoods = false;
						}
						else
						{
							// An existing entry with the same id has its count raised, so a
							// repeated id does not add a second entry.
							bool isFound = false;
							for (int f = 0; f < playerArchive.m_PlayerData.Goods.Count; f++)
							{
								if (playerArchive.m_PlayerData.Goods[f].GoodsId == itemid)
								{
									playerArchive.m_PlayerData.Goods[f].Count +=tables.TbChest.DataList[j].Num;
									isFound = true;
									break;
								}
							}

							if (!isFound)
							{
								GoodsData duixiang = new GoodsData();
								duixiang.GoodsId = itemid;
								duixiang.Count = tables.TbChest.DataList[j].Num;
								playerArchive.m_PlayerData.Goods.Add(duixiang);
								isGoods = false;
							}
						}
					}

					// Each match queues its id; Show places the entry at position i into
					// OpenBoxs[i].
					ShowUI.Add(int.Parse(tables.TbChest.DataList[j].Item));
				}
			}
		}
	}

	/// <summary>
	/// 播放宝箱抽取的 出现动画
	/// </summary>
	public void Show()
	{
		Tables tables = Config.I.GameTables;
		var list = Assett.I.GetAsset<PrefabAsset>("PrefabAsset");

		//显示那些边框
		for (int i = 0; i < ShowUI.Count; i++)
		{
			Debug.Log("ShowUI"+ShowUI[i]);
			// Gold rewards get a GoldIcon clone raised to y 388 in the slot's Model child; every
			// spawned object goes into Models so it can be destroyed later.
			if (ShowUI[i] < 100)
			{
				GameObject Gold = Instantiate(GoldIcon, OpenBoxs[i].transform.Find("Model"));
				Gold.SetActive(true);
				Gold.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 388, 0);
				Models.Add(Gold);
			}
			else
			{
				for (int j = 0; j < tables.TbSkin.DataList.Count; j++)
				{
					//改动了皮肤对应物品（名字）
					if (ShowUI[i] == tables.TbSkin.DataList[j].Id)
					{
						var Name = tables.TbSkin.DataList[j].Prefabname;
						// The prefab is found by matching the skin row's Prefabname; a skin id
						// with no TbSkin row spawns nothing, though the slot can still be revealed
						// below.
						GameObject Model = Instantiate(list.m_Assets.Where(x => x.m_PrefabItemName.Equals(Name)).FirstOrDefault().PrefabItemOb, OpenBoxs[i].transform.Find("Model"));
						Model.transform.localScale = tables.TbSkin.DataList[j].BoxScale;
						Model.transform.Rotate(tables.TbSkin.DataList[j].Rotation);
					
						// The child objects p, s, y and d, when present, are hidden in the reward
						// preview.
						if (Model.transform.Find("p") != null)
						{
							Model.transform.Find("p").gameObject.SetActive(false);
						}

						if (Model.transform.Find("s") != null)
						{
							Model.transform.Find("s").gameObject.SetActive(false);
						}

						if (Model.transform.Find("y") != null)
						{
							Model.transform.Find("y").gameObject.SetActive(false);
						}

						if (Model.transform.Find("d") != null)
						{
							Model.transform.Find("d").gameObject.SetActive(false);
						}
						Models.Add(Model);

					}
				}
			}


			for (int j = 0; j < tables.TbChest.DataList.Count; j++)
			{
				// Matching is by text, so the row's Item string must equal the id's plain decimal
				// form; the slot is then revealed with its amount shown as x followed by Num.
				if (ShowUI[i].ToString() == tables.TbChest.DataList[j].Item && tables.TbChest.DataList[j].Set == 1)
				{

					OpenBoxs[i].SetActive(true);
					OpenBoxs[i].transform.Find("Text").GetComponent<Text>().text = ("x" + tables.TbChest.DataList[j].Num.ToString());
					// Amounts above 100 hide the pieces icon; extract turns it back on for the
					// next draw.
					if (tables.TbChest.DataList[j].Num > 100)
					{
						OpenBoxs[i].transform.Find("PiecesIcon").gameObject.SetActive(false);
					}
				}
			}
		}
		// Closed boxes are hidden once the slots are filled, and ShowUI is cleared so the next
		// Lucky starts with an empty queue.
		for (int i = 0; i < GO.Count; i++)
		{
			GO[i].SetActive(false);
		}
		ShowUI.Clear();
	}

	/// <summary>
	/// 移除gameobject对象
	/// </summary>
	public void RemoveUi()
	{
		//清掉之前的
		for (int i = 0; i < Models.Count; i++)
		{
			// Called from OnDisable; clearing GO and Models here pairs with RefreshUI rebuilding
			// GO on the next opening.
			Destroy(Models[i].gameObject);
		}

		GO.Clear();
		Models.Clear();

	}
}
