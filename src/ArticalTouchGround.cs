/*
 * Decides what a thrown item touched and reports it to the Article controller found by the
 * GameController tag. A collider tagged Ground makes it spawn a splash effect and place the item's
 * ground copy. A collider with one of seven fixed body-part names makes it report a hit on that
 * part. The public flag arms the item, and each reported contact disarms it, so later contacts are
 * ignored until the controller arms it again.
 */
using UnityEngine;

public class ArticalTouchGround : MonoBehaviour
{   
    /// <summary>
    /// 水果或者泥巴碰到墙壁时的效果
    /// </summary>
    private GameObject blobExplosion;

    private GameObject largeSplatOnGround;
    /// <summary>
    /// Gate for OnTriggerEnter; Article clears it before moving the item to the launch point and
    /// sets it again once the item is in flight.
    /// </summary>
    public bool flag;

    /// <summary>
    /// 扔出去的道具
    /// </summary>
    public Article.ArticleType type = Article.ArticleType.ArticleType_Tomato;

///  <summary>
///  设置是否可用
///  </summary>
///  <param name="var"></param>
	public void SetFlag(bool var){
		flag = var;
	}

	// Use this for initialization
	void Start ()
	{
	    blobExplosion = GameObject.Find("fanqieEffect/AcidBlobExplosion");
        largeSplatOnGround = GameObject.Find("fanqieEffect/AcidLargeSplatOnGround");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Ignoring contacts while disarmed stops a parked item, or one that has already reported,
        // from reporting again.
        if (!flag)
        {
			return;
        }

        Article article = GameObject.FindWithTag("GameController").GetComponent<Article>();
        if (other.tag.Equals("Ground"))
        {
            CreateParticle();
            SetFlag(false);
            // The ground copy goes 0.3 above the contact point and a pillow 0.26 lower than that,
            // e.g. contact at y 1.0 gives 1.3, or 1.04 for a pillow.
            Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z);
            if (type == Article.ArticleType.ArticleType_Pillow)
            {
                pos.y -= 0.26f;
            }
            article.ShowArticalOnGround(type, pos);
        }

	    // These checks run even after a ground contact because they are not chained to the tag
	    // test above; each match disarms, splashes and reports the part with this item's type.
	    if (other.name.Equals("lHandCollider"))
	    {
	        SetFlag(false);
            CreateParticle();
	        article.HitPlayer(Article.BodyParts.BodyParts_lHand, type);
	    }
        else if (other.name.Equals("rHandCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_rHand, type);
        }
        else if (other.name.Equals("lFootCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_lFoot, type);
        }
        else if (other.name.Equals("rFootCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_rFoot, type);
        }
        else if (other.name.Equals("HeadCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_Head, type);
        }
        else if (other.name.Equals("BackCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_Back, type);
        }
        else if(other.name.Equals("AssCollider"))
        {
            SetFlag(false);
            CreateParticle();
            article.HitPlayer(Article.BodyParts.BodyParts_Ass, type);
        }
	}

    void CreateParticle()
    {
        if (type == Article.ArticleType.ArticleType_Pillow)
        {
            return;
        }
        // Pillows spawn nothing, eggs and any unmatched type keep the default name, and each other
        // type picks its own effect under Resources/Effect.
        string str = "jidanEffect";
        if (type == Article.ArticleType.ArticleType_Tomato)
        {
            str = "fanqieEffect";
        }
        else if (type == Article.ArticleType.ArticleType_Excrement)
        {
            str = "niufenEffect";
        }
        else if (type == Article.ArticleType.ArticleType_Mud)
        {
            str = "CrowstormEffect";
        }
        else if (type == Article.ArticleType.ArticleType_Cake)
        {
            str = "dangaoEffect";
        }
        // A new effect instance is created at the item's position on each call and is not kept
        // here.
        Object effect = Resources.Load("Effect/" + str);
        Instantiate(effect, transform.position, Quaternion.identity);
    }
}
