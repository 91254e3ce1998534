/*
 * Runs the car-selection screen. It shows a preview instance of the selected car under CarPos,
 * along with its stats and upgrade costs, and handles unlocking, stat upgrades, body colour
 * preview and apply, the daily sign-in rewards with a live countdown, and the bonus draw panel.
 * Clicks arrive through HandButton, which switches on the clicked GameObject's name. CarManager's
 * currentCar and currentColor hold the shared selection: a swatch click only changes currentColor
 * and the material, and only ApplyColor commits it to currentCar.color. The sign-in countdown
 * lives in the h, m, s and dayNum fields; CalculateTime sets them and the UpdateSignTimeor
 * coroutine ticks them down each second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using PreviewLabs;

public class CarsViewPresenter : ViewBase<CarsViewPresenter>
{
    /// <summary>
    /// Write-only: setting it shows or hides the lock overlay, and UpdateInfo and UpdateCurrLock
    /// keep it in step with currentCar.Locked.
    /// </summary>
    public bool Lock
    {
        set
        {
            objLock.SetActive(value);
        }
    }

    /// <summary>
    /// These constants must equal the scene GameObject names, because HandButton matches on
    /// btn.name.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnNext = "btnNext";
    public const string btnNextCar = "btnNextCar";
    public const string btnPreCar = "btnPreCar";
    public const string btnBuyCar = "btnBuyCar";
    public const string btnGetFree = "btnGetFree";
    public const string btnColorClose = "btnColorClose";

    public const string btnUpSpeed = "btnUpSpeed";
    public const string btnUpBrake = "btnUpBrake";
    public const string btnUpFuel = "btnUpFuel";
    public const string btnUpAcc = "btnUpAcc";

    public const string btnColor = "btnColor";
    public const string btnUp = "btnUp";

    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";

    public const string btnTG = "btnTG";

    public const string btnBonus = "btnBonus";
    public const string btnBonusStart = "btnBonusStart";
    public const string btnBonusBack = "btnBonusBack";

    /// <summary>
    /// OnBtnColorClick builds the key as btnColor plus the number, so these names must stay
    /// "btnColor" followed by 1 to 10.
    /// </summary>
    public const string btnColor1 = "btnColor1";
    public const string btnColor2 = "btnColor2";
    public const string btnColor3 = "btnColor3";
    public const string btnColor4 = "btnColor4";
    public const string btnColor5 = "btnColor5";
    public const string btnColor6 = "btnColor6";
    public const string btnColor7 = "btnColor7";
    public const string btnColor8 = "btnColor8";
    public const string btnColor9 = "btnColor9";
    public const string btnColor10 = "btnColor10";

    public const string btnApplyColor = "btnApplyColor";

    public const string btnRate = "btnRate";

    /// <summary>
    /// PlayShare component of the current preview car. ShowCar(int, Car) refreshes it, and
    /// ShowCarColor and OnBtnColorClick paint its bodyMaterial.
    /// </summary>
    PlayShare playShare;
    [SerializeField]
    private Transform CarPos;
    public Bonus bonus;


    [HideInInspector]
    public GameObject CurrCarObj;
    [SerializeField]
    private GameObject objLock;

    /// <summary>
    /// Opens the screen on the current car and refreshes both counters. The sign-in panel opens
    /// only while GameMgr.isShowSign is false, and ShowSign sets that flag, so it appears once.
    /// </summary>
    public void ShowPanel()
    {
        GameMgr.Instance.GameState = GameState.CARSSELECT;
        ViewObject.SetActive(true);
        CarPos.gameObject.SetActive(true);
        ShowCurrCar();
        UpdateCoins();
        UpdateTickets();

        //显示背景音乐
        if (null != SoundManager.Instance && !SoundManager.Instance.musicAudioCSource.isPlaying)
            SoundManager.Instance.PlayBGM("music_muscle");
        GameMgr.Instance.menuBack = true;

        // Starts on the stats panel with the picker closed, so OnBtnShowColor toggles from a known
        // state.
        ImgDict["imgData"].gameObject.SetActive(true);
        ImgDict["imgColor"].gameObject.SetActive(false);
        if (!GameMgr.Instance.isShowSign) ShowSign();
    }

    public void ShowCurrCar()
    {
        // Resetting currentColor to the committed colour drops any unapplied swatch preview.
        ShowCar(CarManager.Instance.currentCar.id,CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    private void ShowNextCar()
    {
        // C# evaluates arguments left to right, so currentCar is read for the info panel only
        // after GetNextCar has run.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    private void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Order matters here: ShowCar(id) creates the new instance, playShare is then taken from it,
    /// and ShowCarColor paints through playShare. Painting first would reach the previous car's
    /// component.
    /// </summary>
    private void ShowCar(int id,Car carInfo)
    {
        ShowCar(id);
        playShare = CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
    }
    public void ShowCarColor()
    {
        // Paints the committed colour rather than currentColor, which is how closing the picker
        // undoes a preview.
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;

    }

    public void UpdateCoins()
    {
        TextDict["txtPlayerCoin"].text = PlayerManager.Instance.player.Coins.ToString();
    }
    public void UpdateTickets()
    {
        TextDict["txtPlayerTickets"].text = PlayerManager.Instance.player.Tickets.ToString();
    }
    private void UpdateCurrLock()
    {
        Lock = CarManager.Instance.currentCar.Locked;
    }

    private void BuyCar()
    {
        // Uses >=, so an exact balance buys the car. For example, 3000 coins against a price of
        // 2500 leaves 500 and unlocks it.
        if (PlayerManager.Instance.player.Coins >= CarManager.Instance.currentCar.price)
        {
            PlayerManager.Instance.player.Coins = PlayerManager.Instance.player.Coins - CarManager.Instance.currentCar.price;
            UpdateCoins();

            CarManager.Instance.currentCar.Locked = false;
            UpdateCurrLock();
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Unlock Success");
        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Locked cars cannot open the colour picker.
    /// </summary>
    private void ShowColorPanel()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Locked");
            return;
        }
        OnBtnShowColor();
    }


    /// <summary>
    /// Indices 0 to 3 map to speed, brake, fuel and acceleration, matching HandButton; any other
    /// value does nothing.
    /// </summary>
    private void Upgrade(int i)
    {
        switch(i)
        {
            case 0:UpSpeed();break;
            case 1: UpBrake(); break;
            case 2:UpFuel();break;
            case 3:UpAcc();break;
        }
    }
    /// <summary>
    /// Checks run as locked, then at level 3 (the cap), then cost. The cost is GameData.maxspeed
    /// indexed by the current level, so only indices 0 to 2 are read. For example, at level 1 it
    /// asks GetCoins for maxspeed[1], and on a true result the level becomes 2 and the panel and
    /// coin counter refresh.
    /// </summary>
    private void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.SpeedLevel == 3)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]))
        {
            ++CarManager.Instance.currentCar.SpeedLevel;
            UpdateInfo(CarManager.Instance.currentCar);
            UpdateCoins();
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same steps as UpSpeed, using BrakeLevel and the GameData.brake cost table.
    /// </summary>
    private void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeLevel == 3)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Highest Level");
            return;
        }
        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]))
        {
            ++CarManager.Instance.currentCar.BrakeLevel;
            UpdateInfo(CarManager.Instance.currentCar);
            UpdateCoins();
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same steps as UpSpeed, using FuelLevel and the GameData.fuel cost table.
    /// </summary>
    private void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if(CarManager.Instance.currentCar.FuelLevel == 3)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
             ++CarManager.Instance.currentCar.FuelLevel;
            UpdateInfo(CarManager.Instance.currentCar);
            UpdateCoins();
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Same steps as UpSpeed, using AccLevel and the GameData.acc cost table.
    /// </summary>
    private void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.AccLevel == 3)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            ++CarManager.Instance.currentCar.AccLevel;
            UpdateInfo(CarManager.Instance.currentCar);

            UpdateCoins();
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Upgrade Success");

        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// Costs 500 coins. On success it stores currentColor in PreviewLabs.PlayerPrefs under the
    /// car's name and commits it to currentCar.color. It then calls OnBtnShowColor, which closes
    /// the picker when invoked from the picker's apply button.
    /// </summary>
    public void ApplyColor()
    {
        if (PlayerManager.Instance.GetCoins(500))
        {
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            UpdateCoins();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("Success");
            OnBtnShowColor();
        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// IsOK is checked first, so no ticket is taken while a draw is running.
    /// </summary>
    public void BonusStart()
    {
        if (bonus.IsOK && PlayerManager.Instance.GetTickets(1))
        {
            bonus.StartBonusGame();
            UpdateTickets();
        }

    }

    /// <summary>
    /// Stores the claim moment as six separate local-time fields; ShowSign rebuilds a DateTime from
    /// them.
    /// </summary>
    public void UpdateSignTime()
    {
        System.DateTime now = System.DateTime.Now;
        PlayerManager.Instance.player.Year = now.Year;
        PlayerManager.Instance.player.Month = now.Month;
        PlayerManager.Instance.player.Day = now.Day;
        PlayerManager.Instance.player.Hour = now.Hour;
        PlayerManager.Instance.player.Minute= now.Minute;
        PlayerManager.Instance.player.Second = now.Second;
    }
    /// <summary>
    /// SignDay is incremented and the time stamped before ShowSign, so the panel sees the new claim
    /// count and now as the last claim, which starts a fresh countdown of about 24 hours for the
    /// next slot. The switch then pays out by slot: for example, day 3 gives 2 tickets and 7000
    /// coins.
    /// </summary>
    public void GetSignAward(int day)
    {
        PlayerManager.Instance.player.SignDay++;
        UpdateSignTime();
        ShowSign(PlayerManager.Instance.player.SignDay,CheckTime(),System.DateTime.Now);
        switch (day)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 1:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(2000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(5000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
            case 3:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(7000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
            case 4:
                PlayerManager.Instance.AddCoins(2000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
            case 5:
                PlayerManager.Instance.AddCoins(5000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
            case 6:
                PlayerManager.Instance.AddCoins(10000);
                ViewBase<CarsViewPresenter>.Instance.UpdateCoins();
                break;
        }
        // Runs after the switch so every case refreshes the ticket counter.
        UpdateTickets();
    }
    /// <summary>
    /// Marks the panel as shown for this session, then rebuilds the last claim time. The stored
    /// fields must form a valid date, because the DateTime constructor throws
    /// ArgumentOutOfRangeException otherwise.
    /// </summary>
    public void ShowSign()
    {
        GameMgr.Instance.isShowSign = true;
        System.DateTime last = new System.DateTime(PlayerManager.Instance.player.Year,
                                                    PlayerManager.Instance.player.Month,
                                                   PlayerManager.Instance.player.Day,
                                                   PlayerManager.Instance.player.Hour,
                                                   PlayerManager.Instance.player.Minute,
                                                  PlayerManager.Instance.player.Second);
        ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), last);
        // Stopping before starting keeps repeated opens from running two countdowns that would
        // each decrement h, m and s every second.
        StopCoroutine("UpdateSignTimeor");
        StartCoroutine("UpdateSignTimeor");
    }

    /// <summary>
    /// Decides whether a full day has passed since the stored claim time by comparing fields. A
    /// later year, or a later month, returns true at once. For a later day it adds the hours left
    /// on the claim day to today's hours. For example, a claim at 20:30:00 followed by 21:00 the
    /// next day gives 4 + 21 = 25 &gt; 24, so true; 20:45 gives 24, and minute 45 &gt; 30, so true;
    /// 19:00 gives 23, so false.
    /// </summary>
    private bool CheckTime()
    {
        System.DateTime now = System.DateTime.Now;

        if (now.Year > PlayerManager.Instance.player.Year)
            return true;
        if (now.Month > PlayerManager.Instance.player.Month)
            return true;
        if (now.Day > PlayerManager.Instance.player.Day)
        {
            int claimDayHoursLeft = 24 - PlayerManager.Instance.player.Hour;
            int hoursToday = now.Hour;
            if ((claimDayHoursLeft + hoursToday) > 24)
                return true;

            if ((claimDayHoursLeft + hoursToday) == 24)
            {
                if (now.Minute > PlayerManager.Instance.player.Minute)
                    return true;
                if (now.Minute == PlayerManager.Instance.player.Minute)
                {
                    if (now.Second > PlayerManager.Instance.player.Second)
                        return true;
                }
            }
        }

        return false;
    }

    protected override void HandButton(GameObject btn)
    {
        // The click sound plays before dispatch, so unmatched names still make the sound.
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            // The preview instance is destroyed before the screen hides, so no car object stays
            // behind when the menu opens.
            case btnBack:
                DestroyCar();
                CarPos.gameObject.SetActive(false);
                ViewObject.SetActive(false);
                ViewBase<MenuViewPresenter>.Instance.ShowPanel();
                break;
            // Opens the map, its scene and the popularize panel without hiding this view.
            case btnNext:
                ViewBase<MapViewPresenter>.Instance.ShowPanel();
                ViewBase<MapViewPresenter>.Instance.ShowScene();
                ViewBase<PopularizeViewPresenter>.Instance.ShowPanel();
                break;
            case btnNextCar:
                ShowNextCar();
                break;
            case btnPreCar:
                ShowPreCar();
                break;
            case btnBuyCar:
                BuyCar();
                break;
            case btnGetFree:
                GameManager.GetFreeCoint();
                break;
            // Repaints the committed colour, then toggles the picker closed, discarding the
            // previewed swatch.
            case btnColorClose:
                ShowCarColor();
                OnBtnShowColor();
                break;

                

            case btnUpSpeed:
                Upgrade(0);
                break;
            case btnUpBrake:
                Upgrade(1);
                break;
            case btnUpFuel:
                Upgrade(2);
                break;
            case btnUpAcc:
                Upgrade(3);
                break;

            case btnColor:ShowColorPanel();break;
            case btnUp:OnBtnShowUp();
                break;


            case btnColor1:
                OnBtnColorClick(1);
                break;
            case btnColor2:
                OnBtnColorClick(2);
                break;
            case btnColor3:
                OnBtnColorClick(3);
                break;
            case btnColor4:
                OnBtnColorClick(4);
                break;
            case btnColor5:
                OnBtnColorClick(5);
                break;
            case btnColor6:
                OnBtnColorClick(6);
                break;
            case btnColor7:
                OnBtnColorClick(7);
                break;
            case btnColor8:
                OnBtnColorClick(8);
                break;
            case btnColor9:
                OnBtnColorClick(9);
                break;
            case btnColor10:
                OnBtnColorClick(10);
                break;
            case btnApplyColor:
                ApplyColor();
                break;


            case btnRate:GameManager.RateGame();break;

            case btnShare:
                GameManager.ShareOther();
                break;

            // Submits the best of Score0, Score1 and Score2. For example, 120, 340 and 90 submit
            // 340.
            case btnRank:
                int rankScore = PlayerManager.Instance.player.Score0;
                if(PlayerManager.Instance.player.Score1 >rankScore)
                    rankScore = PlayerManager.Instance.player.Score1;
                if(PlayerManager.Instance.player.Score2 > rankScore)
                    rankScore = PlayerManager.Instance.player.Score2;
                GameManager.ShowLeaderboardsRequested(rankScore, 1);
                break;
            case btnLevel:
                int levelScore = PlayerManager.Instance.player.Score0;
                if(PlayerManager.Instance.player.Score1 >levelScore)
                    levelScore = PlayerManager.Instance.player.Score1;
                if(PlayerManager.Instance.player.Score2 > levelScore)
                    levelScore = PlayerManager.Instance.player.Score2;
                GameManager.ShowAchievementsRequested(levelScore);

                break;
            // Hides the stats panel before the settings view opens.
            case btnSet:
                ImgDict["imgData"].gameObject.SetActive(false);
                ViewBase<SetViewPresenter>.Instance.ShowSeting();
                break;

            case "btnGame1":
                GameManager.OpenDownload("com.example.game.one");
                break;
            case "btnGame2":
                GameManager.OpenDownload("com.example.game.two");
                break;


            // Each slot grants the award before closing the panel.
            case "btnSign0":
                GetSignAward(0);
                OnBtnSign();
                break;
            case "btnSign1":
                GetSignAward(1);
                OnBtnSign();
                break;
            case "btnSign2":
                GetSignAward(2);
                OnBtnSign();
                break;
            case "btnSign3":
                GetSignAward(3);
                OnBtnSign();
                break;
            case "btnSign4":
                GetSignAward(4);
                OnBtnSign();
                break;
            // Only closes the panel: it gives no award, restores the preview and stops the
            // countdown.
            case "btnSignClose":
                OnBtnSign();
                break;

            

            // Opening and closing the bonus panel also swap the back button and the car preview.
            case btnBonus:
                ShowBonus(true);
                break;
            case btnBonusBack:
                ShowBonus(false);
                break;
            case btnBonusStart:
                BonusStart();
                break;
        }
    }

    /// <summary>
    /// Replaces the preview with a fresh instance of prefabs[id], so id must be a valid index. The
    /// prefab must carry an AudioListener and a Rigidbody, or GetComponent returns null and the
    /// next line throws. The listener is switched off so the scene does not get another active one,
    /// and the kinematic body keeps physics from moving the display car.
    /// </summary>
    void ShowCar(int id)
    {
        DestroyCar();
        CurrCarObj = GameObject.Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        CurrCarObj.GetComponent<Rigidbody>().isKinematic = true;
        // Passing false keeps local values. Scale and position are then reset so the car sits
        // exactly at CarPos's origin.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// A next-level cost of 0 shows "Max". Each bar divides by a fixed maximum, for example
    /// MaxSpeed 150 / 200 gives 0.75; Unity clamps fillAmount to the range 0 to 1.
    /// </summary>
    private void UpdateInfo(Car car)
    {
        TextDict["txtCarCoin"].text = car.price.ToString();
        TextDict["txtMaxSpeed"].text = car.MaxSpeed.ToString();
        TextDict["txtMaxFuel"].text = car.Fuel.ToString();
        TextDict["txtBrake"].text = car.Brake.ToString();
        TextDict["txtAcc"].text = car.Acc.ToString();

        if (car.NextSpeedCoins != 0)
            TextDict["txtSpeedUpCoins"].text = car.NextSpeedCoins.ToString();
        else
            TextDict["txtSpeedUpCoins"].text = "Max";
        if (car.NextBrakeCoins != 0)
            TextDict["txtBrakeUpCoins"].text = car.NextBrakeCoins.ToString();
        else
            TextDict["txtBrakeUpCoins"].text = "Max";
        if (car.NextFuelCoins != 0)
            TextDict["txtFuelUpCoins"].text = car.NextFuelCoins.ToString();
        else
            TextDict["txtFuelUpCoins"].text = "Max";
        if (car.NextAccCoins != 0)
            TextDict["txtAccUpCoins"].text = car.NextAccCoins.ToString();
        else
            TextDict["txtAccUpCoins"].text = "Max";


        ImgDict["imgSpeed"].fillAmount = car.MaxSpeed / 200.0f;
        ImgDict["imgBrake"].fillAmount = car.Brake / 20.0f;
        ImgDict["imgFuel"].fillAmount = car.Fuel / 10.0f;
        ImgDict["imgAcc"].fillAmount = car.Acc / 10.0f;

        Lock = car.Locked;

    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the field is cleared at once to make later
    /// null checks see no car.
    /// </summary>
    private void DestroyCar()
    {
        if (null != CurrCarObj)
        {
            GameObject.Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    private void OnBtnColorClick(int btnColorID)
    {
        // The swatch colour is read from the button's own Image, so recolouring a button in the
        // scene changes the paint it applies. This only previews; currentColor holds the pending
        // choice for ApplyColor.
        Color c = ButtonDict[btnColor + btnColorID].GetComponent<Image>().color;
        playShare.bodyMaterial.SetColor("_DiffuseColor", c);
        CarManager.Instance.currentColor = c;
     }

    /// <summary>
    /// Toggles the upgrade panel, and opening it closes the colour picker; imgData is left as it
    /// is.
    /// </summary>
    private void OnBtnShowUp()
    {
        if (ImgDict["imgUp"].gameObject.activeSelf)
            ImgDict["imgUp"].gameObject.SetActive(false);
        else
        {
            ImgDict["imgUp"].gameObject.SetActive(true);
            ImgDict["imgColor"].gameObject.SetActive(false);
            
        }
    }
    /// <summary>
    /// Swaps between the colour picker and the stats panel.
    /// </summary>
    public void OnBtnShowColor()
    {
        if (ImgDict["imgColor"].gameObject.activeSelf)
        {
            ImgDict["imgColor"].gameObject.SetActive(false);
            ImgDict["imgData"].gameObject.SetActive(true);
        }
        else
        {
            ImgDict["imgColor"].gameObject.SetActive(true);
            ImgDict["imgData"].gameObject.SetActive(false);
        }
    }
    

    /// <summary>
    /// Undoes ShowSign: brings the car back, hides the panel and stops the countdown.
    /// </summary>
    public void OnBtnSign()
    {
        CarPos.gameObject.SetActive(true);
        ImgDict["imgSign"].gameObject.SetActive(false);
        StopCoroutine("UpdateSignTimeor");
    }
    /// <summary>
    /// Lays out the four slots. Slots before num show their claimed mark and later slots show
    /// countdown text; for example, num = 2 marks slots 0 and 1 and times slots 2 and 3. All claim
    /// buttons are hidden first, and slot 0's button is shown only when nothing has been claimed.
    /// CalculateTime may then show slot num's button.
    /// </summary>
    public void ShowSign(int num,bool b,System.DateTime last)
    {
        CarPos.gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(true);
        
        for (int i = 0; i < 4; i++)
        {
            ButtonDict["btnSign" + i].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);
            if (i < num)
                ImgDict["imgGetSign" + i].gameObject.SetActive(true);
            else
                TextDict["txtSign" + i].gameObject.SetActive(true);
        }
        if (num == 0)
            ButtonDict["btnSign" + 0].gameObject.SetActive(true);

        CalculateTime(last,num);
    }

    /// <summary>
    /// Remaining hours, minutes and seconds until the next slot opens, set by CalculateTime and
    /// decremented by UpdateSignTimeor.
    /// </summary>
    int h;
    int m;
    int s;

    System.DateTime now;
    /// <summary>
    /// First unclaimed slot; the coroutine labels slots from this index onward.
    /// </summary>
    int dayNum;
    /// <summary>
    /// When all four slots are claimed (num &gt; 3) it returns and leaves the fields untouched. If
    /// a day or more has passed, slot num's button is enabled. Otherwise it computes the time until
    /// the same clock time next day, borrowing across fields. For example, last 20:30:15 and now
    /// 22:40:50 give h = 22, then m = 50 and h = 21, then s = 25 and m = 49, so 21:49:25 remains.
    /// </summary>
    public void CalculateTime(System.DateTime last,int num)
    {
        if (num > 3)
            return;
                dayNum = num;
                now = System.DateTime.Now;
                if ((now - last).Days >= 1)
                    ButtonDict["btnSign" + num].gameObject.SetActive(true);
                else
                {
                    if (now.Hour > last.Hour)
                    {
                        h = 24 - now.Hour + last.Hour;

                    }
                    else if (now.Hour < last.Hour)
                    {
                        h = last.Hour - now.Hour;

                    }
                    else
                    {
                        // With equal hours, a same-day claim leaves a full 24 hours before the
                        // minute and second borrows.
                        h = now.Day == last.Day ? 24 : 0;
                    }
                    if (now.Minute > last.Minute)
                    {
                        m = 60 - now.Minute + last.Minute;
                        h--;
                    }
                    else
                    {
                        m = last.Minute - now.Minute;
                    }

                    if (now.Second > last.Second)
                    {
                        s = 60 - now.Second + last.Second;
                        m--;
                        if (m < 0)
                        {
                            m = 59;
                            h--;
                        }
                    }
                    else
                    {

                        s = last.Second - now.Second;
                    }
                }
    }
    /// <summary>
    /// Each second it writes the timers for slots dayNum to 3, adding 24 hours per slot ahead. For
    /// example, with h = 5 and dayNum = 1, slot 1 shows 05, slot 2 shows 29 and slot 3 shows 53. It
    /// then decrements with borrowing, and when h drops below 0 it enables slot dayNum's button and
    /// hides the timers up to it. It runs until stopped by name.
    /// </summary>
    public IEnumerator UpdateSignTimeor()
    {
        while (true)
        {
            for (int i = dayNum; i < 4; i++)
            {
                TextDict["txtSign" + i].text = (24 * (i - dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
            }
            s--;
            if (s < 0)
            {
                s = 59;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                    if (h < 0&&dayNum < 4)
                    {
                        ButtonDict["btnSign" + dayNum].gameObject.SetActive(true);
                        for (int i = 0;i<=dayNum;i++)
                        {
                            TextDict["txtSign" + i].gameObject.SetActive(false);
                        }

                    }
                }
            }

            // WaitForSeconds uses scaled time, so the countdown pauses while Time.timeScale is 0.
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// While the bonus panel is open the back button is hidden, so btnBonusBack is the only way
    /// out.
    /// </summary>
    private void ShowBonus(bool isShow)
    {
        if(isShow)
        {
            CarPos.gameObject.SetActive(false);
            ImgDict["imgBonus"].gameObject.SetActive(true);
            ButtonDict[btnBack].gameObject.SetActive(false);
        }
        else
        {
            CarPos.gameObject.SetActive(true);
            ImgDict["imgBonus"].gameObject.SetActive(false);
            ButtonDict[btnBack].gameObject.SetActive(true);

        }
    }

}
