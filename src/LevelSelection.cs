using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public Text[] Text_levelno;

	public GameObject[] lock_;


	public Slider level_slider;





	public GameObject[] Cars;
	public Image car_name_img;
	public Sprite[] car_name_sprite;


	public Image car_price_img;
	public Sprite[] car_price_sprite;


	
	//---------ANimation--------




	[Space(20)]
	[Header("GUI Animation")]
	//Animation
	public Canvas m_Canvas;






	private int total_level_unlock;

	//----------target icons--------

	public Sprite[] img_target_object;
	public GameObject[] Level_target;


	//-------change car-=----

	static int portion_no = 0;
	public static int carmodel;





	bool is_car_buyed;




	//--------  SHOP --------

	[Space(20)]
	[Header("Shop")]
	public int[] car_price;
	public Image btn_play_car;
	public Sprite[] btn_play_car_img;
	
	public Image btn_buy_car;
	public Sprite[] btn_buy_car_img;

	//-----car progress bars---

	public int[] power;
	public int[] speed;
	public int[] defence;



	public Slider sliderPower;
	public Slider sliderspeed;
	public Slider sliderdefence;


	//----------locks---
	public GameObject locks;


	//-------------coin in shop-----

	public Text Total_coins;



	public Toggle toggle_sound;
	public Sprite music;
	public Image img;

	// Use this for initialization
	void Start () {
		StartCoroutine(Playbtn());
		// The first run starts with exactly one level unlocked, so level 1 is always playable.
		if (!PlayerPrefs.HasKey ("Total_unlock_levels")) {
			PlayerPrefs.SetInt("Total_unlock_levels" , 1);
		}

		total_level_unlock = PlayerPrefs.GetInt ("Total_unlock_levels");

		//------level scenarios from 1-10 in first page

		int i = 0;
		// Page portion_no shows levels portion_no*N+1 to portion_no*N+N, where N is the number of
		// level buttons. With N=10 and portion_no=2, the buttons read 21 to 30.
		for (i = 0; i<Text_levelno.Length; i++) {

			//level no string on first page
			Text_levelno [i].text = string.Empty + (i+1 + (portion_no * Text_levelno.Length));
			
			//lock and unlock level in first page

			if(portion_no * Text_levelno.Length + i >= total_level_unlock) 
			{
				lock_[i].SetActive(true);
				Text_levelno [i].gameObject.SetActive(false);
			}
			else 
			{
				lock_[i].SetActive(false);
				Text_levelno [i].gameObject.SetActive(true);
			}
			

		}

		//-------default car buyed---------

		PlayerPrefs.SetInt ("is_car_buyed" + 0 ,1);


		
		//-----------is car buyed---
		
		if (PlayerPrefs.GetInt ("is_car_buyed" + carmodel) == 0) 
		{
			is_car_buyed = false;
			
			btn_play_car.sprite = btn_play_car_img [1];
			btn_buy_car.sprite = btn_buy_car_img [0];
			car_price_img.sprite = car_price_sprite [carmodel];
			
		} 
		else 
		{
			is_car_buyed = true;
			btn_play_car.sprite = btn_play_car_img [0];
			btn_buy_car.sprite = btn_buy_car_img [1];
			car_price_img.sprite = car_price_sprite [carmodel];
		}


		//----coin handle--

		Total_coins.text = string.Empty + (PlayerPrefs.GetInt("total_coin"));




		//---progress bar--
		
		sliderPower.value = power[carmodel];
		sliderspeed.value = speed[carmodel];
		sliderdefence.value = defence[carmodel];

	}


	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	IEnumerator Playbtn () {
		yield return new WaitForSeconds(.5f);


	}

	//go to main menu from level selection

	public void btn_leveltomainmenu () {

	}

	//********go to main menu from shop********

	public void btn_shoptomainmenu () {

	}
	void Awake() {
		if(enabled) { 
		}
	}


//-------------buttons for level selection------------




	//*************btn next levels in level selection panel*****************

	public void Btn_Next_level () 
	{

			
			// Paging stops at 10, so the slider value portion_no*0.1 stays between 0 and 1.
			if (portion_no < 10)
				portion_no++;
			
			// This keeps the slider in step with the page. For example, page 4 sets the slider to
			// 0.4.
			level_slider.value= portion_no * .1f;


			for (int i = 0; i<Text_levelno.Length; i++) {
				
				//level no string on first page
				Text_levelno [i].text = string.Empty + (i+1 + (portion_no * Text_levelno.Length));
				
				//lock and unlock level in first page
				
				if(portion_no * Text_levelno.Length + i >= total_level_unlock) 
				{
					lock_[i].SetActive(true);
					Text_levelno [i].gameObject.SetActive(false);
					
				}
				else 
				{
					lock_[i].SetActive(false);
					Text_levelno [i].gameObject.SetActive(true);
				}
				
				
			}
			

	}




	//*************btn back levels in level selecton panel*****************

	public void Btn_Back_level () {


			// Paging stops at 0, so the page number never goes negative.
			if (portion_no > 0)
					portion_no--;
			
				level_slider.value = portion_no * .1f;
			
			
			
			
			
			for (int i = 0; i<Text_levelno.Length; i++) {
				
				//level no string on first page
				Text_levelno [i].text = string.Empty + (i+1 + (portion_no * Text_levelno.Length));
				
				//lock and unlock level in first page
				
				if(portion_no * Text_levelno.Length + i >= total_level_unlock) 
				{
					lock_[i].SetActive(true);
					Text_levelno [i].gameObject.SetActive(false);
					
				}
				else 
				{
					lock_[i].SetActive(false);
					Text_levelno [i].gameObject.SetActive(true);
				}
				
				
			}
			


	}


//-----------Play the game!------

	public void Btn_m_play () {

	}




	//***************level button type*************************

	public void Level_nmbr (int levelnmbr) 
	{

	}




	//*******buy before playing****
	
	IEnumerator lackofmoneys () {

		yield return new WaitForSeconds (1f);
		
	}







	

	//********change car in shop********

	public void Btn_car_next () {
		
		// Stepping past the last car wraps back to car 0.
		if (carmodel < Cars.Length - 1) {
			carmodel++;


			
		}
		else {
			carmodel = 0;

		}


		
		car_name_img.sprite = car_name_sprite [carmodel];

		
		sliderPower.value=power[carmodel];
		sliderspeed.value=speed[carmodel];
		sliderdefence.value=defence[carmodel];
		
		
		if (PlayerPrefs.GetInt ("is_car_buyed" + carmodel) == 0) {
			is_car_buyed= false;
			
			btn_play_car.sprite = btn_play_car_img [1];
			btn_buy_car.sprite = btn_buy_car_img [0];
			car_price_img.sprite = car_price_sprite[carmodel];
			locks.SetActive(true);
		}   else {
			is_car_buyed= true;
			btn_play_car.sprite = btn_play_car_img [0];
			btn_buy_car.sprite = btn_buy_car_img [1];
			// For a car that is already owned, index 6 of car_price_sprite is shown instead of a
			// price. This means the sprite array needs at least 7 entries.
			car_price_img.sprite = car_price_sprite[6];
			locks.SetActive(false);

		}





	}
	
	public void Btn_car_back () {
		
		// Stepping back from car 0 wraps to the last car.
		if (carmodel > 0) {
			carmodel--;


			
			
			
		}
		else {
			carmodel = Cars.Length - 1;


			
		}


		
		
		car_name_img.sprite = car_name_sprite [carmodel];
		
		
		
		car_price_img.sprite = car_price_sprite [carmodel];
		
		
		
		
		
		sliderPower.value=power[carmodel];
		sliderspeed.value=speed[carmodel];
		sliderdefence.value=defence[carmodel];
		
		
		
		
		
		
		
		//-----------is car buyed---
		
		if (PlayerPrefs.GetInt ("is_car_buyed" + carmodel) == 0) {
			is_car_buyed= false;
			
			btn_play_car.sprite = btn_play_car_img [1];
			btn_buy_car.sprite = btn_buy_car_img [0];
			car_price_img.sprite = car_price_sprite [carmodel];
			locks.SetActive(true);
		}   else {
			is_car_buyed= true;
			btn_play_car.sprite = btn_play_car_img [0];
			btn_buy_car.sprite = btn_buy_car_img [1];
			// An owned car 0 shows its own sprite, while other owned cars show the sprite at index
			// 6.
			if(carmodel>0)
				car_price_img.sprite = car_price_sprite [6];
			else 
				car_price_img.sprite = car_price_sprite [0];
			locks.SetActive(false);
			
		}
		
		
		

	}



	//-------------buy in shop------------

	public void Btn_buy () {



		Total_coins.text = string.Empty + (PlayerPrefs.GetInt("total_coin"));

		if (!is_car_buyed) {
			
			if (PlayerPrefs.GetInt ("total_coin") >= car_price [carmodel]) {
				
				int i = PlayerPrefs.GetInt ("total_coin") - car_price [carmodel];
				
				PlayerPrefs.SetInt ("total_coin", i);
				Total_coins.text = string.Empty + (PlayerPrefs.GetInt("total_coin"));
				is_car_buyed = true;
				
				
				
				car_price_img.sprite = car_price_sprite [6];
				
				
				




				is_car_buyed= true;
				btn_play_car.sprite = btn_play_car_img [0];
				btn_buy_car.sprite = btn_buy_car_img [1];


				locks.SetActive(false);




				//--------is car buyed true key is save for that particular car---

				PlayerPrefs.SetInt ("is_car_buyed" +carmodel, 1);
			} 
			else {
				//do not have money that much
				StartCoroutine(lackofmoneys());
				
				
			}
			
		}



	}



	//-----------sound on off-----

	public void soundonoff () {
		if (toggle_sound.isOn) {
			AudioListener.volume=1;
		}
		else {
			AudioListener.volume = 0;
		}
	}

}
