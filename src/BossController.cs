/*
 * Runs a boss fight against the cat object. Start finds the scene objects, picks the message font
 * by system language and launches two coroutines: one shows intro text, and one loops attacks.
 * Each attack tweens the HP slider down through Damage and DecreaseHP. Once HP reaches zero the
 * boss goes down, and the cat's hard collisions shrink the slider's width until the stage clears.
 * A fast boss hit while HP remains ends the game instead, and Update then pins positions, moves
 * the camera and turns the boss each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossController : MonoBehaviour
{
	GameObject cat;
	bool isGameOver;
	Vector3 distance;
	bool isCameraFollowing;
	/// <summary>
	/// Negative, so subtracting it from distance.y below adds 12.5 upward to each hop.
	/// </summary>
	float jumpPower = -12.5f;
	GameObject CountDownText;

	[SerializeField]private Slider HPSlider;
	/// <summary>
	/// Starting width of the slider bar. After HP is empty each hard hit removes 125, so 387.74
	/// becomes 262.74, 137.74, 12.74 and then -112.26, which clears the stage on the fourth hit.
	/// </summary>
	float HPSliderWidth = 387.74f;

	public Font JapFont;
	public Font EngFont;

	/// <summary>
	/// Set in Start before ShowMessage is started, so the coroutine reads the final value.
	/// </summary>
	bool isEnglish;

	/// <summary>
	/// True during the down phase so that Update stops turning the boss toward the cat.
	/// </summary>
	bool isDowning;
	public GameObject Star_FromBoss;
	bool isStarSpawned;
	bool isStageCleared;

	float damage;

	GameObject MessageText;
	void Start()
	{
		MessageText	= GameObject.Find ("MessageText");

		if (Application.systemLanguage == SystemLanguage.Japanese) 
		{
			if(MessageText !=null)
			MessageText.GetComponent<Text>().font = JapFont;
		}
		else
		{
			isEnglish = true;
			if(MessageText !=null)
			MessageText.GetComponent<Text>().font = EngFont;
		}

		cat	= GameObject.Find("cu_cat(Clone)");
		CountDownText	= GameObject.Find ("CountDownText");
		// This lookup replaces any serialized slider, and 100 is the value each Damage call counts
		// down from.
		HPSlider		= GameObject.Find ("HPSlider").GetComponent<Slider>();
		HPSlider.value	= 100f;

		StartCoroutine("ShowMessage");
 
		cat.GetComponent<autoResetOutOfScreen>().enabled = false;

		StartCoroutine("Attack");
	}

	IEnumerator ShowMessage()
	{		

		if(!isEnglish)
		{
			MessageText.GetComponent<Text>().text = "ザ・ボス";
			yield return new WaitForSeconds (2);
			MessageText.GetComponent<Text>().text = string.Empty;
			// The halo is triggered between the two messages, after the first one has stayed for
			// two seconds.
			cat.SendMessage("EnableHalo");
			MessageText.GetComponent<Text>().text = "華麗な回避";
			yield return new WaitForSeconds (2);
			MessageText.GetComponent<Text>().text = string.Empty;
		}

		else
		{
			MessageText.GetComponent<Text>().text = "The boss";
			yield return new WaitForSeconds (2);
			MessageText.GetComponent<Text>().text = string.Empty;
			cat.SendMessage("EnableHalo");
			MessageText.GetComponent<Text>().text = "Brilliant avoidance";
			yield return new WaitForSeconds (2);
			MessageText.GetComponent<Text>().text = string.Empty;
		}
	}

	IEnumerator ShowMessage_atEnd()
	{		
		
		if(!isEnglish)
		{
			MessageText.GetComponent<Text>().text = "反撃開始！";
			yield return new WaitForSeconds (5);
		}
		
		else
		{
			MessageText.GetComponent<Text>().text = "Counterattack start!";
			yield return new WaitForSeconds (5);
		}
	}


	IEnumerator Attack()
	{
		while(true)
		{
			// Once HP is zero this block runs on every pass of the loop, so the boss goes down for
			// four seconds before each attack until the coroutine is stopped.
			if(HPSlider.value <= 0)
			{
				StartCoroutine("ShowMessage_atEnd");
				isDowning = true;
				yield return new WaitForSeconds (2);
				 gameObject.GetComponent<Animator>().SetTrigger("e_idle");
				yield return new WaitForSeconds (2);
				isDowning = false;
			}
			
			//攻撃間隔.
			yield return new WaitForSeconds (Random.Range(1f,4f));
			
			float startStepDistance = 15;
			float startPunchDistance = 5;
			
			Debug.Log("distance.x:"+distance.x);
			
			//ナナ-ボス.
			distance = cat.transform.position - this.gameObject.transform.position;
			
			// Example: with the cat at x 20 and the boss at x 0, distance.x is 20, which is past
			// 15, so the boss gets a velocity change of that vector raised by 12.5.
			distance.y -= jumpPower;
			
			if(distance.x > startStepDistance||distance.x < -startStepDistance)
			{
				//ホップ突進.
				GetComponent<Rigidbody>().AddForce(distance * 1f, ForceMode.VelocityChange);
			}
			
			yield return new WaitForSeconds (1);
			
			int attackKind = Random.Range(1,4);
			// 1 and 2 both become attack 1, so attack 1 comes twice as often as attack 3 and case
			// 2 is never reached.
			if(attackKind>=1&&attackKind<=2)
				attackKind = 1;
			
			//ナナ-ボス.
			distance = cat.transform.position - this.gameObject.transform.position;
			
			//パンチ.
			if(Mathf.Abs(distance.x) < startPunchDistance)
			{
				// Within 5 units of the cat a punch also runs before the chosen attack, so one
				// pass can take 20 off the HP.
				this.gameObject.GetComponent<Animator>().SetTrigger("walk_punch");
				this.gameObject.GetComponent<Animator>().SetTrigger("isGrounded");
				//ホップ突進.
				GetComponent<Rigidbody>().AddForce(distance * 5, ForceMode.VelocityChange);
				
				damage =10;
				
				//HP減少.
				Damage(damage);
			}
			
			// After the remap, attackKind is 1 or 3 here.
			switch (attackKind)
			{   
			case 1:
				this.gameObject.GetComponent<Animator>().SetTrigger("wriggling");
				
				// The float Range gives a wriggle of 2 to 3 seconds, plus the 0.15 below.
				var furifuriTime = Random.Range(2f,3f);
				yield return new WaitForSeconds (furifuriTime);       
				
				yield return new WaitForSeconds (0.15f);       
				
				// Distance is read again after the wait so the jump aims at the cat's current
				// position. Normalizing gives the push the same size at any range.
				distance = cat.transform.position - this.gameObject.transform.position;
				this.gameObject.GetComponent<Animator>().SetTrigger("jump_middle");
				this.gameObject.GetComponent<Animator>().SetTrigger("isGrounded");
				//ホップ突進.
				GetComponent<Rigidbody>().AddForce(distance.normalized * 4000, ForceMode.Acceleration);
				
				damage =10;
				//HP減少.
				Damage(damage);
				break;
				
			case 2:
				//ナナ-ボス.
				distance = cat.transform.position - this.gameObject.transform.position;
				
				distance.y -= jumpPower;
				
				//ホップ突進.
				GetComponent<Rigidbody>().AddForce(distance * 2, ForceMode.VelocityChange);
				
				
				damage =5;
				
				// Unlike Damage, this tween uses the default ease type.
				iTween.ValueTo(this.gameObject , iTween.Hash("from",HPSlider.value,"to",HPSlider.value - damage,"time",0.5f,"onupdate","DecreaseHP"));
				break;
				
			case 3:
				//ナナ-ボス.
				distance = cat.transform.position - this.gameObject.transform.position;
				
				this.gameObject.GetComponent<Animator>().SetTrigger("walk_punch");
				this.gameObject.GetComponent<Animator>().SetTrigger("isGrounded");
				//ホップ突進.
				GetComponent<Rigidbody>().AddForce(distance * 5, ForceMode.VelocityChange);
				
				damage =10;
				
				//HP減少.
				Damage(damage);
				break;
			}
		}
	}
	/// <summary>
	/// Tweens the slider from its current value to that value minus damage over half a second,
	/// calling DecreaseHP on each tween step. The easeOutBack curve can briefly pass beyond the
	/// target.
	/// </summary>
	void Damage(float damage)
	{
		//HP減少.
		iTween.ValueTo(this.gameObject , iTween.Hash("from",HPSlider.value,"to",HPSlider.value - damage,"time",0.5f,"onupdate","DecreaseHP","easetype",iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Receives each tweened value; the Slider clamps it to its own range.
	/// </summary>
	void DecreaseHP(float value)
	{
		HPSlider.value = value;
	}

	void OnCollisionStay(Collision col)
	{
	}
	void OnCollisionEnter(Collision col)
	{

		if(col.gameObject.CompareTag("cu_cat"))
		{

			Debug.Log("BOSSmagnitude:"+this.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
			Debug.Log("col.relativeVelocity.magnitude"+col.relativeVelocity.magnitude);

			//ナナのVelocity
			if(HPSlider.value <= 0)
			{
				// Counts only once HP is empty and the relative speed is above 20; each such hit
				// shortens the bar.
				if(col.relativeVelocity.magnitude > 20)
				{
					HPSliderWidth-=125;//中ダメ
					RectTransform rt = GameObject.Find("HPSlider").GetComponent<RectTransform>();
					rt.sizeDelta = new Vector2(HPSliderWidth,30);
				}

			}
			// isStageCleared makes this block run once, even if more collisions follow.
			if(HPSliderWidth<=0f&&!isStageCleared)
			{
				isStageCleared = true;
				cat.GetComponent<Animator>().SetTrigger("play");
				cat.SendMessage("StageClear",col);

				HPSliderWidth = 0;
				MessageText.GetComponent<Text>().text = string.Empty;
				Camera.main.name = "Main Camera(Clone)";
				if(!isStarSpawned)
				{
					StartCoroutine("SpawnStar");
					isStarSpawned = true;
				}
				GetComponent<Animator>().SetTrigger("sleep");
				// Stopping by name works because Start launched Attack with its string name.
				StopCoroutine("Attack");
			}

			// A boss moving faster than 5 on contact while HP remains counts as knocking the cat
			// out.
			if(this.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 5 && HPSlider.value > 0)
			{
				//ノックアウト時処理.
				Camera.main.GetComponent<MainCamera>().enabled = false;
				isCameraFollowing = true;
				cat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				iTween.ScaleTo(cat, iTween.Hash( "x", 7, "y", 7, "z", 7, "time", 0.5f));
				cat.transform.position = new Vector3(cat.transform.position.x,cat.transform.position.y,0);
				cat.GetComponent<MeshCollider>().enabled = false;
				iTween.RotateBy(cat, iTween.Hash("x", 5f, "time", 2f)); 

				if(GameObject.Find("RetryCanvas(Clone)")!=null)
				{
					GameObject.Find("RetryCanvas(Clone)").GetComponent<Canvas>().enabled = true;
				}
				GameObject.Find("CountDownCanvas(Clone)").SendMessage("Retry");


				StopCoroutine("Attack");
				// Update reads this flag every frame to push the cat to z -25 and to turn the boss
				// upright.
				isGameOver = true;
			}
		}
	}

	IEnumerator SpawnStar()
	{
		// The star appears at a fixed position wherever the boss stands.
		Instantiate(Star_FromBoss,new Vector3(9.5f,6,-5),Quaternion.identity);
		yield return new WaitForSeconds(5);
	}


	void Update()
	{
		if(isGameOver)
		{
			if(cat.transform.position.z != -25)
			{
				iTween.MoveTo(cat, iTween.Hash( "z", -25, "time", 0.1f)); 
			}

		}

		if(isCameraFollowing)
		{
			Camera.main.transform.position = new Vector3(GameObject.Find("cu_cat(Clone)").transform.position.x,GameObject.Find("cu_cat(Clone)").transform.position.y,-10);
		}

		// Keeps the boss on the z -5 plane every frame, undoing any depth that the physics pushes
		// add.
		if(this.gameObject.transform.position.z != -5)
		{
			Vector3 pos = this.gameObject.transform.position;
			pos.z = -5;
			this.gameObject.transform.position = pos;
		}
		if(!isGameOver && !isDowning)
		{
			this.gameObject.transform.LookAt(GameObject.Find("cu_cat(Clone)").transform.position);
		}
		if(isGameOver)
		{
			iTween.RotateTo(gameObject,iTween.Hash("x",0,"z",0));
			GetComponent<Animator>().SetTrigger("wash");
		}
	}
}
