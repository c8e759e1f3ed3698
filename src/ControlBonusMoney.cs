/*
 * Grants in-game money bonuses by adding to the shared static Common.money and writing the new
 * total to PlayerPrefs under "CGCPBMoney". Level-up, first-game, pick, harvest-failure and video
 * bonuses change the money directly. BonusMoneyDaily only reports the amount due. The daily-login
 * and video rewards each keep their own stored date and use CheckDifferenceDay to decide whether a
 * new calendar day has begun.
 */
using UnityEngine;
using System;

public class ControlBonusMoney{//Day login, BonusMoneyWatchAds, BonusCoin

    /// <summary>
    /// Adds a fixed amount chosen by the current level, e.g. level 9 adds 700 and level 13 adds
    /// 1000. Levels outside 2 to 16 add nothing, but the unchanged total is still saved.
    /// </summary>
    public void BonusMoneyLevelUp(){
        if(Common.level == 2 || Common.level == 3 || Common.level == 4){
            Common.money += 500;
        }else if(Common.level == 5 || Common.level == 6 || Common.level == 7){
            Common.money += 600;
        }else if(Common.level == 8 || Common.level == 9){
            Common.money += 700;
        }else if(Common.level == 10 || Common.level == 11 || Common.level == 12){
            Common.money += 800;
        }else if(Common.level == 13){
            Common.money += 1000;
        }else if(Common.level == 14){
            Common.money += 1200;
        }else if(Common.level == 15){
            Common.money += 1500;
        }else if(Common.level == 16){
            Common.money += 2000;
        }

        PlayerPrefs.SetInt("CGCPBMoney",Common.money);
    }

    public int BonusMoneyPlayFirstGame(){
        int bonusAdd = 0;
        // GetInt returns 0 for a missing key, so the first call pays 200 and sets the flag to 1.
        // Every later call returns 0.
        if (PlayerPrefs.GetInt("firtGameBonusMoney") == 0)
        {//yes bonus      
            bonusAdd = 200;
            Common.money += 200;
            PlayerPrefs.SetInt("firtGameBonusMoney",1);
            PlayerPrefs.SetInt("CGCPBMoney",Common.money);
        }
        return bonusAdd;
    }

    /// <summary>
    /// Returns 500 on the very first call and on the first call of each new calendar day, otherwise
    /// 0. It never changes Common.money itself.
    /// </summary>
    public int BonusMoneyDaily(){
        int bonusAdd = 0;

        if(!PlayerPrefs.HasKey("loginLanDauTien")){
            PlayerPrefs.SetInt("loginLanDauTien",0);
        }

        if (PlayerPrefs.GetInt("loginLanDauTien") == 0)
        {
            PlayerPrefs.SetInt("loginLanDauTien",1);
            //yes bonus      
            bonusAdd = 500;
            // DateTime.Today has its time part set to midnight, so the stored hour, minute and
            // second are always 0 and only the date matters.
            PlayerPrefs.SetInt("year",DateTime.Today.Year);
            PlayerPrefs.SetInt("month",DateTime.Today.Month);
            PlayerPrefs.SetInt("day",DateTime.Today.Day);
            PlayerPrefs.SetInt("hour",DateTime.Today.Hour);
            PlayerPrefs.SetInt("minute",DateTime.Today.Minute);
            PlayerPrefs.SetInt("second",DateTime.Today.Second);
        }
        else
        {
            int year = PlayerPrefs.GetInt("year");
            int month = PlayerPrefs.GetInt("month");
            int day = PlayerPrefs.GetInt("day");
            int hour = PlayerPrefs.GetInt("hour");
            int minute = PlayerPrefs.GetInt("minute");
            int second = PlayerPrefs.GetInt("second");

            // Any differing date counts as a new day, including one earlier than the stored date.
            // After paying, the stamp moves to today, so repeated calls on the same day return 0.
            DateTime compareTime = new DateTime(year,month,day,hour,minute,second);
            if(CheckDifferenceDay(compareTime,DateTime.Today)){//new day
                //yes bonus      
                bonusAdd = 500;
                PlayerPrefs.SetInt("year",DateTime.Today.Year);
                PlayerPrefs.SetInt("month",DateTime.Today.Month);
                PlayerPrefs.SetInt("day",DateTime.Today.Day);
                PlayerPrefs.SetInt("hour",DateTime.Today.Hour);
                PlayerPrefs.SetInt("minute",DateTime.Today.Minute);
                PlayerPrefs.SetInt("second",DateTime.Today.Second);
            }
        }
        return bonusAdd;
    }

    public void BonusMoneyDailyPick(int moneyPicked){
        Common.money += moneyPicked;
        PlayerPrefs.SetInt("CGCPBMoney",Common.money); 
    }

    /// <summary>
    /// Pays 100 per failed item and returns the same amount, e.g. 3 items add 300.
    /// </summary>
    public int BonusMoneyHarvestFail(int numItemHarvestFail){
        Common.money += numItemHarvestFail * 100;
        PlayerPrefs.SetInt("CGCPBMoney",Common.money);
        return numItemHarvestFail * 100;
    }

    /// <summary>
    /// Every call pays 300 and returns 300. "coinWatchVideo" holds the total paid for videos on the
    /// stored day: it is reset to 300 on the first video of a day and otherwise grows by 300, so a
    /// third video on the same day leaves it at 900.
    /// </summary>
    public int BonusMoneyWatchVideo(){
        int coin = PlayerPrefs.GetInt("coinWatchVideo");
        int bonusAdd;
        // The presence of the "day_ad" key marks that a video reward was given before, so this
        // branch runs only once per saved profile.
        if(!PlayerPrefs.HasKey("day_ad")){//video dau tien
            coin = 300; 
            bonusAdd = 300;
            Common.money += 300;
            PlayerPrefs.SetInt("year_ad",DateTime.Today.Year);
            PlayerPrefs.SetInt("month_ad",DateTime.Today.Month);
            PlayerPrefs.SetInt("day_ad",DateTime.Today.Day);
            PlayerPrefs.SetInt("hour_ad",DateTime.Today.Hour);
            PlayerPrefs.SetInt("minute_ad",DateTime.Today.Minute);
            PlayerPrefs.SetInt("second_ad",DateTime.Today.Second);
            PlayerPrefs.SetInt("CGCPBMoney",Common.money);
            PlayerPrefs.SetInt("coinWatchVideo",coin);
        }else{
            int year = PlayerPrefs.GetInt("year_ad");
            int month = PlayerPrefs.GetInt("month_ad");
            int day = PlayerPrefs.GetInt("day_ad");
            int hour = PlayerPrefs.GetInt("hour_ad");
            int minute = PlayerPrefs.GetInt("minute_ad");
            int second = PlayerPrefs.GetInt("second_ad");

            DateTime compareTime = new DateTime(year,month,day,hour,minute,second);
            if(CheckDifferenceDay(compareTime,DateTime.Today)){//new day
                coin = 300; 
                Common.money += 300;
                bonusAdd = 300;
                PlayerPrefs.SetInt("CGCPBMoney",Common.money);
                PlayerPrefs.SetInt("year_ad",DateTime.Today.Year);
                PlayerPrefs.SetInt("month_ad",DateTime.Today.Month);
                PlayerPrefs.SetInt("day_ad",DateTime.Today.Day);
                PlayerPrefs.SetInt("hour_ad",DateTime.Today.Hour);
                PlayerPrefs.SetInt("minute_ad",DateTime.Today.Minute);
                PlayerPrefs.SetInt("second_ad",DateTime.Today.Second);
                PlayerPrefs.SetInt("CGCPBMoney",Common.money);
            }else{
                coin += 300;
                bonusAdd = 300;
                Common.money += 300;
                PlayerPrefs.SetInt("CGCPBMoney",Common.money);
            }
            PlayerPrefs.SetInt("coinWatchVideo",coin);
        }
        return bonusAdd;
    }

    /// <summary>
    /// Returns true when the two dates differ in day, month or year. The time of day is ignored,
    /// and the order of the two dates does not matter.
    /// </summary>
    bool CheckDifferenceDay(DateTime timeStart,DateTime timeEnd){
        if(timeStart.Day == timeEnd.Day && timeStart.Month == timeEnd.Month && timeStart.Year == timeEnd.Year){
            return false;
        }else{
            return true;
        }
    }

    void OnApplicationPause(bool pauseStatus){
    }
}
