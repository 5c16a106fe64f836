/*
 * Drives the player character's Animator: debug keys, gameplay calls and per-frame clip tracking
 * decide which clip plays and what follows it. The public Play methods set the private state, may
 * pause or resume the Nav component, play sounds and start a clip. Update then watches the current
 * clip's loop progress and, once it passes endTime, returns the character to the run or jog clip,
 * resumes navigation and clears the Article throw flag. The flag field gates the reaction methods:
 * crawl, jump and throw-back set it, and it is cleared at the end of any clip loop. The huabanche
 * and gangguan meshes are switched on for specific clips and off at clip end or when a new
 * reaction starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressKeyToPlayAnim : MonoBehaviour
{
	/// <summary>
	/// Which kind of clip is running; Update uses it to decide what happens once the clip passes
	/// endTime.
	/// </summary>
	public enum animation_state
	{
		animation_state_run,
		animation_state_jog,
		animation_state_hit,
		animation_state_dodge,
		animation_state_happy,
		animation_state_angry,
		animation_state_crawl,
		animation_state_jump_failed,
		animation_state_jump_up,
		animation_state_other
	}

	/// <summary>
	/// Chooses the key-to-clip range in Update: false maps the i-th key to Animation{i}, true maps
	/// it to Animation{32+i}.
	/// </summary>
	public bool isLast;

	/// <summary>
	/// Entry k (zero-based) plays clip number k+1, or k+33 when isLast is set; e.g. the third key
	/// plays Animation3 or Animation35.
	/// </summary>
	public List<KeyCode> KeyName = new List<KeyCode>();

	/// <summary>
	/// The kid's faces; the first is his normal face.
	/// </summary>
	public List<Material> faces = new List<Material>();

	/// <summary>
	/// Fraction of a loop after which a clip counts as finished; it is compared with the fractional
	/// part of normalizedTime, so 0.95 triggers during the last 5% of each loop.
	/// </summary>
	private float endTime = 0.95f;

	private SkinnedMeshRenderer skinnedMeshRenderer;

	private Animator animator;

	private animation_state state;

	/// <summary>
	/// Frame counter for the happy face cycle in BianLian; PlayHappyAnim resets it to 0.
	/// </summary>
	private int currentIndex;

	private GameObject playerObj;

	private GameObject playerFirstObj;

	private Article article;

	private SoundManager soundManager;

	private AudioSource footsteps;

	/// <summary>
	/// While true, PlayAnim, PlayHitAnim, PlayDodgeAnim, PlayHappyAnim and PlayAngryAnim do
	/// nothing; crawl, jump and throw-back set it, and it is cleared when a clip passes endTime or
	/// through SetFlag.
	/// </summary>
	private bool flag;

	/// <summary>
	/// When true, finished reactions return to the Animation62 clip instead of Run.
	/// </summary>
	private bool isJogging;

	/// <summary>
	/// Shooting is refused only during a crawl.
	/// </summary>
	public bool CanShoot()
	{
		return state != animation_state.animation_state_crawl;
	}

	/// <summary>
	/// Passing false only clears the field; the current clip keeps playing, and the next finished
	/// reaction falls back to Run.
	/// </summary>
	public void SetJogging(bool var)
	{
		isJogging = var;
		if (isJogging)
		{
			state = animation_state.animation_state_jog;
			animator.Play("Animation62");
		}
	}

	public void SetFlag(bool var)
	{
		flag = var;
	}

	/// <summary>
	/// Everything is looked up by tag or scene path, so the Player-tagged object with an Animator,
	/// the Player(Clone)/______001 renderer, and the GameController, Audio and Footsteps objects
	/// must exist when this runs.
	/// </summary>
	private void Start()
	{
		animator = GameObject.FindWithTag("Player").GetComponent<Animator>();
		animator.Play("Run");
		state = animation_state.animation_state_run;
		skinnedMeshRenderer = GameObject.Find("Player(Clone)/______001").GetComponent<SkinnedMeshRenderer>();
		playerObj = GameObject.FindWithTag("Player");
		playerFirstObj = GameObject.FindWithTag("PlayerRunFirst");
		article = GameObject.FindWithTag("GameController").GetComponent<Article>();
		soundManager = GameObject.Find("Audio").GetComponent<SoundManager>();
		footsteps = GameObject.Find("Footsteps").GetComponent<AudioSource>();
	}

	private void Update()
	{
		// i runs from 1 to Count so it doubles as the clip number; a key pressed this frame
		// restarts that clip without changing state.
		for (int i = 1; i <= KeyName.Count; i++)
		{
			if (Input.GetKeyDown(KeyName[i - 1]))
			{
				if (!isLast)
				{
					animator.Play("Animation" + i);
				}
				else
				{
					animator.Play("Animation" + (32 + i));
				}
			}
		}
		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// Fractional part of normalizedTime, i.e. progress through the current loop; e.g. 2.97
		// becomes 0.97, which exceeds endTime.
		float loopProgress = animatorStateInfo.normalizedTime - (int)animatorStateInfo.normalizedTime;
		AnimationInfo[] currentAnimationClipState = animator.GetCurrentAnimationClipState(0);
		string clipName;
		// When the layer reports no clip, the clip is treated as Run.
		if (currentAnimationClipState.Length == 0)
		{
			clipName = "Run";
		}
		else
		{
			clipName = currentAnimationClipState[0].clip.name;
		}
		// At the end of a loop both prop meshes are hidden and flag is cleared, which reopens the
		// reaction methods.
		if (loopProgress > endTime)
		{
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			flag = false;
		}
		else
		{
			// These clips show the huabanche mesh; the sound plays only on the frame the mesh
			// switches from hidden to shown, so it plays once per clip rather than every frame.
			if (clipName.Equals("Animation6") || clipName.Equals("Animation15") || clipName.Equals("Animation17") || clipName.Equals("Animation18") || clipName.Equals("Animation20"))
			{
				if (!GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled)
				{
					soundManager.PlayingSound("Huaban", 1f);
					GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = true;
				}
			}
			else
			{
				GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			}
			// Same once-per-clip pattern for the gangguan mesh during Animation22.
			if (clipName.Equals("Animation22") && !GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled)
			{
				soundManager.PlayingSound("gangguan", 1f);
				GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = true;
			}
		}
		BianLian();
		// Footsteps are paused during any clip other than Run or Animation62 and resume at its end
		// only when the HasEffect preference is 1.
		if (!clipName.Equals("Animation62") && !clipName.Equals("Run"))
		{
			footsteps.Pause();
			if (loopProgress > endTime && PlayerPrefs.GetInt("HasEffect") == 1)
			{
				footsteps.Play();
			}
			// Navigation resumes at clip end if the agent was switched off, except during a failed
			// jump, which chains into PlayJumpUpAnim further down instead.
			if (!playerObj.GetComponent<NavMeshAgent>().enabled && state != animation_state.animation_state_jump_failed && loopProgress > endTime)
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationContinue();
			}
		}
		else if (!playerObj.GetComponent<NavMeshAgent>().enabled && state != animation_state.animation_state_jump_failed && loopProgress > endTime)
		{
			GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationContinue();
		}
		// Dodge, hit and crawl all end the same way: back to jog or run, then the Article throw
		// flag is cleared.
		if (state == animation_state.animation_state_dodge)
		{
			if (loopProgress > endTime)
			{
				if (isJogging)
				{
					state = animation_state.animation_state_jog;
					animator.Play("Animation62");
				}
				else
				{
					state = animation_state.animation_state_run;
					animator.Play("Run");
				}
				article.SetHasThrow(false);
			}
		}
		else if (state == animation_state.animation_state_hit)
		{
			if (loopProgress > endTime)
			{
				if (isJogging)
				{
					state = animation_state.animation_state_jog;
					animator.Play("Animation62");
				}
				else
				{
					state = animation_state.animation_state_run;
					animator.Play("Run");
				}
				article.SetHasThrow(false);
			}
		}
		else if (state == animation_state.animation_state_crawl)
		{
			if (loopProgress > endTime)
			{
				// At the end of a crawl the player is moved 3 units along its local forward axis
				// before the run or jog clip restarts.
				playerObj.transform.position += playerObj.transform.TransformDirection(Vector3.forward * 3f);
				if (isJogging)
				{
					state = animation_state.animation_state_jog;
					animator.Play("Animation62");
				}
				else
				{
					state = animation_state.animation_state_run;
					animator.Play("Run");
				}
				article.SetHasThrow(false);
			}
		}
		else if ((state == animation_state.animation_state_happy || state == animation_state.animation_state_angry || state == animation_state.animation_state_other || state == animation_state.animation_state_run || state == animation_state.animation_state_jog) && loopProgress > endTime)
		{
			if (state != animation_state.animation_state_other)
			{
				article.SetHasThrow(false);
			}
			// After the jump-up and jump-down clips the player is placed at a fixed world
			// position, because the second assignment replaces the relative move.
			if (clipName.Equals("Animation52"))
			{
				playerObj.transform.position += playerObj.transform.TransformDirection(new Vector3(0f, 3.6f, 1.7345f));
				playerObj.transform.position = new Vector3(10.0294f, 3.732102f, 401.129f);
			}
			if (clipName.Equals("Animation53"))
			{
				playerObj.transform.position += playerObj.transform.TransformDirection(new Vector3(0f, -1.96f, 0.1f));
				playerObj.transform.position = new Vector3(10.01164f, 0.1081598f, 436.5291f);
			}
			if (isJogging)
			{
				state = animation_state.animation_state_jog;
				animator.Play("Animation62");
			}
			else
			{
				state = animation_state.animation_state_run;
				animator.Play("Run");
			}
		}
		// A failed jump retries with tag 1 once its clip ends.
		if (state == animation_state.animation_state_jump_failed && loopProgress > endTime)
		{
			PlayJumpUpAnim(1);
		}
	}

	/// <summary>
	/// Plays any clip by name under the other state; Update later returns to run or jog without
	/// clearing the throw flag.
	/// </summary>
	public void PlayAnim(string name)
	{
		if (!flag)
		{
			state = animation_state.animation_state_other;
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			animator.Play(name);
		}
	}

	public void PlayHitAnim(Article.BodyParts part)
	{
		if (!flag)
		{
			state = animation_state.animation_state_hit;
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			// Hit clips follow the BodyParts order: the enum's integer value is added to 54, so
			// value 0 plays Animation54 and value 2 plays Animation56.
			animator.Play("Animation" + (54 + (int)part));
		}
	}

	public void PlayDodgeAnim(Article.BodyParts part)
	{
		if (!flag)
		{
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			// Reseeding from the current millisecond makes the pick depend on wall-clock time.
			UnityEngine.Random.seed = DateTime.Now.Millisecond;
			soundManager.PlayingSound("Dodge", 1f);
			state = animation_state.animation_state_dodge;
			string[] clips = new string[]
			{
				"Animation1",
				"Animation3",
				"Animation4",
				"Animation5",
				"Animation6",
				"Animation7",
				"Animation18"
			};
			// Range with int bounds excludes the upper value, so index covers 0 to 6.
			int index = UnityEngine.Random.Range(0, clips.Length);
			// Indices 1 to 3 (Animation3, Animation4, Animation5) pause navigation; the other
			// picks leave it as it is.
			if (index == 1 || index == 2 || index == 3)
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationPause();
			}
			animator.Play(clips[index]);
		}
	}

	public void PlayHappyAnim(Article.BodyParts part)
	{
		if (!flag)
		{
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			UnityEngine.Random.seed = DateTime.Now.Millisecond;
			state = animation_state.animation_state_happy;
			// Restarts the face cycle so that BianLian begins counting from zero.
			currentIndex = 0;
			string[] clips = new string[]
			{
				"Animation13",
				"Animation14",
				"Animation15",
				"Animation16",
				"Animation17",
				"Animation21",
				"Animation27",
				"Animation2",
				"Animation31",
				"Animation8"
			};
			int index = UnityEngine.Random.Range(0, clips.Length);
			// Every pick pauses navigation except indices 2 and 4 (Animation15, Animation17),
			// which resume it; those two also show the huabanche mesh in Update.
			if (index == 0 || index == 1 || index == 3 || index == 5 || index == 6 || index == 7 || index == 8 || index == 9)
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationPause();
			}
			else
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationContinue();
			}
			if (index == 0)
			{
				soundManager.PlayingSound("Happy4", 1f);
			}
			if (index == 2)
			{
				soundManager.PlayingSound("mojing", 1f);
			}
			if (index == 5)
			{
				soundManager.PlayingSound("tabuzou", 1f);
			}
			if (index == 7)
			{
				soundManager.PlayingSound("niupigu", 1f);
				// This pick also spawns an effect after 5 seconds of frame time.
				StartCoroutine(ShowFlatusEffect(5f));
			}
			if (index == 8)
			{
				soundManager.PlayingSound("laozikeaibu", 1f);
			}
			if (index == 6)
			{
				soundManager.PlayingSound("zuoguilian", 1f);
			}
			animator.Play(clips[index]);
		}
	}

	public void PlayAngryAnim(Article.BodyParts part)
	{
		if (!flag)
		{
			GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
			GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
			UnityEngine.Random.seed = DateTime.Now.Millisecond;
			state = animation_state.animation_state_angry;
			string[] clips = new string[]
			{
				"Animation20",
				"Animation22",
				"Animation23",
				"Animation24",
				"Animation25",
				"Animation26",
				"Animation28",
				"Animation32",
				"Animation32-2",
				"Animation34",
				"Animation35"
			};
			int index = UnityEngine.Random.Range(0, clips.Length);
			// Only index 0 (Animation20) keeps navigation running.
			if (index == 1 || index == 2 || index == 3 || index == 4 || index == 5 || index == 6 || index == 7 || index == 8 || index == 9 || index == 10)
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationPause();
			}
			else
			{
				GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationContinue();
			}
			if (index == 0)
			{
				soundManager.PlayingSound("qianshouguanyin8", 1f);
			}
			if (index == 1)
			{
				soundManager.PlayingSound("gangguan", 0.3f);
			}
			if (index == 2)
			{
				soundManager.PlayingSound("ku", 1f);
			}
			if (index == 6)
			{
				soundManager.PlayingSound("kulutou", 1f);
			}
			if (index == 7)
			{
				soundManager.PlayingSound("fanu", 1f);
			}
			if (index == 4)
			{
				soundManager.PlayingSound("kanhaoni", 1f);
			}
			if (index == 10)
			{
				soundManager.PlayingSound("lingluan", 1f);
			}
			if (index == 5)
			{
				soundManager.PlayingSound("tubaimo", 1f);
				// The effect spawns 1.5 units up and 1 unit forward in the player's local frame,
				// with no rotation.
				Vector3 position = playerObj.transform.position + playerObj.transform.TransformDirection(new Vector3(0f, 1.5f, 1f));
				UnityEngine.Object effect = Resources.Load("Effect/koushui");
				UnityEngine.Object.Instantiate(effect, position, Quaternion.identity);
			}
			animator.Play(clips[index]);
		}
	}

	/// <summary>
	/// Not gated by flag; setting flag blocks the other reactions until the crawl clip passes
	/// endTime.
	/// </summary>
	public void PlayCrawlAnim()
	{
		GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
		GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
		flag = true;
		soundManager.PlayingSound("Crawl", 1f);
		state = animation_state.animation_state_crawl;
		string[] clips = new string[]
		{
			"Animation46",
			"Animation47",
			"Animation48",
			"Animation49"
		};
		int index = UnityEngine.Random.Range(0, clips.Length);
		animator.Play(clips[index]);
	}

	/// <summary>
	/// The path that runs plays Animation52 under the other state; Update's end-of-clip handling
	/// then places the player at a fixed landing point, and flag blocks reactions meanwhile.
	/// </summary>
	public void PlayJumpUpAnim(int tag)
	{
		GameObject.Find("Player(Clone)/huabanche").GetComponent<MeshRenderer>().enabled = false;
		GameObject.Find("Player(Clone)/gangguan").GetComponent<MeshRenderer>().enabled = false;
		soundManager.PlayingSound("Jump", 1f);
		int jumpResult = UnityEngine.Random.Range(0, 2);
		if (tag != 0)
		{
			jumpResult = 1;
		}
		jumpResult = 1;
		if (jumpResult == 0)
		{
			state = animation_state.animation_state_jump_failed;
			StartCoroutine(JumpFailedSound(1f));
			int failedClip = UnityEngine.Random.Range(0, 2);
			if (failedClip != 0)
			{
				animator.Play("Animation51");
			}
			else
			{
				animator.Play("Animation50");
			}
		}
		else
		{
			print("Animation52");
			animator.Play("Animation52");
			state = animation_state.animation_state_other;
		}
		flag = true;
	}

	public void PlayJumpDownAnim()
	{
		flag = true;
		state = animation_state.animation_state_other;
		animator.Play("Animation53");
	}

	/// <summary>
	/// Waits the given seconds by adding deltaTime each frame, then plays the failure sound at half
	/// volume.
	/// </summary>
	private IEnumerator JumpFailedSound(float time)
	{
		float tempTime = 0f;
		while (tempTime < time)
		{
			tempTime += Time.deltaTime;
			yield return 0;
		}
		soundManager.PlayingSound("JumpFailed", 0.5f);
		StopCoroutine("JumpFailedSound");
	}

	/// <summary>
	/// Uses the dodge state so that Update returns to run or jog and clears the throw flag at clip
	/// end; navigation stays paused and flag blocks reactions until then.
	/// </summary>
	public void PlayThrowBkAnimation()
	{
		state = animation_state.animation_state_dodge;
		GameObject.FindWithTag("Player").GetComponent<Nav>().NavigationPause();
		animator.Play("Animation10");
		flag = true;
	}

	/// <summary>
	/// After the delay the effect spawns 0.3 units above the player, turned only to the player's
	/// yaw.
	/// </summary>
	private IEnumerator ShowFlatusEffect(float time)
	{
		float tempTime = 0f;
		while (tempTime < time)
		{
			tempTime += Time.deltaTime;
			yield return 0;
		}
		Vector3 position = playerObj.transform.position;
		position.y += 0.3f;
		UnityEngine.Object effect = Resources.Load("Effect/flatusEffect");
		Vector3 angles = Vector3.zero;
		angles.y = playerObj.transform.eulerAngles.y;
		UnityEngine.Object.Instantiate(effect, position, Quaternion.Euler(angles));
	}

	/// <summary>
	/// While happy, the face changes every ten frames; otherwise the normal face shows.
	/// </summary>
	private void BianLian()
	{
		if (state == animation_state.animation_state_happy)
		{
			currentIndex++;
			// faces must hold at least one material. With 3 faces, currentIndex 25 gives 25 / 10 =
			// 2 and 2 % 3 = 2, so the third face shows; the cycle wraps every 10 × Count frames.
			skinnedMeshRenderer.material = faces[currentIndex / 10 % faces.Count];
		}
		else
		{
			skinnedMeshRenderer.material = faces[0];
		}
	}

	/// <summary>
	/// The item's splat sticks to the struck part for 3 seconds. The pillow leaves none.
	/// </summary>
	public void ZaZhong(Article.BodyParts part, Article.ArticleType type)
	{
		if (type == Article.ArticleType.ArticleType_Pillow)
		{
			return;
		}
		// Names are built by removing the enum prefix: a member BodyParts_X looks up
		// Player(Clone)/XCollider, and ArticleType_Y loads Prefabs/YOnGround.
		Transform partCollider = GameObject.Find("Player(Clone)/" + part.ToString().Replace("BodyParts_", "") + "Collider").transform;
		UnityEngine.Object prefab = Resources.Load("Prefabs/" + type.ToString().Replace("ArticleType_", "") + "OnGround");
		GameObject splat = (GameObject)UnityEngine.Object.Instantiate(prefab, partCollider.position, Quaternion.identity);
		// Parenting makes the splat follow the body part until it is destroyed.
		splat.transform.parent = partCollider;
		UnityEngine.Object.Destroy(splat, 3f);
	}
}
