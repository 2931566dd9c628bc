/*
 * Loads the question bank for the current level from a text asset and hands out questions without
 * repeats. explainTxt parses comma-separated rows into ProblemInfoClass entries and fills the
 * static saveDic with every index. GameAction then reads getCount, picks a position, fetches it
 * with getProblemInfoById, removes it with deleteById and calls restartGetProblem to refill once
 * the list runs dry. Awake sets _instance so other scripts can reach the bank from their Start
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions; //正则表达式

public class GetProblem : MonoBehaviour
{
    public   TextAsset LXH;
    public static GetProblem _instance;
    public   TextAsset TXH;
    public   TextAsset HELP;

    private int         helpShowType;                 //是否是游戏教程

    private List<ProblemInfoClass> problems = new List<ProblemInfoClass>();
    /// <summary>
    /// Static, so it outlives scene loads; explainTxt replaces it whenever it runs.
    /// </summary>
    public static List<int> saveDic = new List<int>();       //未出现的Key
    
    void Awake() {
        helpShowType = PlayerPrefs.GetInt(config.gameHelp);   //查看游戏教程
        _instance = this;
        explainTxt();
    }

    public int getCount() {     //有多少题目
        return saveDic.Count;
    }
    public ProblemInfoClass getProblemInfoById(int id)
    {     //相应的Key怎么
        // id indexes saveDic, the unused keys, not problems itself.
        return problems[saveDic[id]];
    }

    public void deleteById(int id)
    {
        saveDic.RemoveAt(id);
    }

    public void restartGetProblem() {
        // Refills only when empty, so a call while keys remain does nothing; e.g. 5 problems give
        // the keys 0 to 4.
        if (saveDic.Count<=0)
        {
            for (int i = 0; i < problems.Count; i++)
            {
                saveDic.Add(i);
            }
        }
    }

    public void explainTxt() {
        string   problemStr;
        // Any level other than TXH falls back to the LXH text.
        if (globe.LevelNumber == config.gameLevelTXH)
        {
            problemStr = TXH.text;
        }
        else {
            problemStr = LXH.text;
        }

        helpShowType = PlayerPrefs.GetInt(config.gameHelp);   //查看游戏教程
        // A gameHelp pref of 0 swaps in the HELP text whatever the level.
        if (helpShowType==0)
        {
            problemStr = HELP.text;
        }
        problems = new List<ProblemInfoClass>();
        // Each line needs 6 comma fields, and field 4 must be "type/number"; empty lines, such as
        // a trailing newline, are skipped.
        string[] rows=problemStr.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        int count=0;
        foreach (string sRow in rows) {
            string[] fields=sRow.Split(',');
            ProblemInfoClass info = new ProblemInfoClass();
            
            // id is the row's position among non-empty rows, matching the keys put into saveDic.
            info.id = count;
            info.questions = fields[0];
            info.translation = fields[1];
            info.answer = fields[2];
            info.rightLocation = int.Parse(fields[3]);
            string[] typeAndAnswerId = fields[4].Split('/');
            info.gameType = typeAndAnswerId[0];
            info.answerId = int.Parse(typeAndAnswerId[1]);
            info.musicName = fields[5];
            problems.Add(info);
            count++;
        }
        saveDic = new List<int>();
        restartGetProblem();
    }

    
}
/// <summary>
/// 题库类class
/// </summary>
public class ProblemInfoClass
{
    public int      id;
    public string   questions;   //问题
    public string   translation; //正确翻译
    public string   answer;   //选项
    /// <summary>
    /// Compared with gameInfo.selfLocal, the option's order within answer.
    /// </summary>
    public int      rightLocation; //正确位置
    public string   musicName;
    public string   gameType;   //游戏模式
    public int      answerId;   //选中答案前往的场景
}
