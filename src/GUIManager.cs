using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stock of each item, the coins won and the hits (on the MainCamera).
/// </summary>
public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Items in stock, one count per Article.ArticleType; the scene sets the start counts.
    /// </summary>
    public List<int> articleNum = new List<int>();

    /// <summary>
    /// Coins won, the score
    /// </summary>
    private int money;

    /// <summary>
    /// Hits so far
    /// </summary>
    private int hitNum;

    // Use this for initialization
    void Start()
    {
        // Throwing is off until the game starts.
        GameObject.FindWithTag("GameController").GetComponent<Article>().SetCanThrow(true);
    }

    public int GetArticleNum(Article.ArticleType type)
    {
        return articleNum[(int) type];
    }

    public void DecreaseArticleNum(Article.ArticleType type)
    {
        articleNum[(int) type]--;
    }

    public void AddMoney(int num)
    {
        money += num;
    }

    public int GetScore()
    {
        return money;
    }

    public void AddHitNum()
    {
        hitNum++;
    }

    public int GetHitNum()
    {
        return hitNum;
    }
}
