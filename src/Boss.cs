using UnityEngine;

/// <summary>
/// The boss fires shots and jumps at random intervals and loses one life per thrown star. After its
/// last life it falls apart and increments a saved kill count that unlocks achievements.
/// </summary>
public class Boss : MonoBehaviour {

    Transform tr;
    Rigidbody2D rb;
    NinjaSystem ninjaSystem;

    //Pocet kolikrat se musi boss trefit aby zemrel
    public int pocetZivotu;

    //Pocet zivotu pri startu
    int pocetZivotuNaZacatku;

    //Parametry strely
    public Vector2 vyskaStrelyRozsah;
    public Vector2 jakCastoStrilimRozsah;
    public Vector2 rychlostStrelyRozsah;

    //Parametry skoku
    public Vector2 vyskaSkokuRozsah;
    public Vector2 jakCastoSkacuRozsah;

    //Zdirovodky parametru strely
    float vyskaStrely;
    float jakCastoStrilim;
    float rychlostStrely;

    //Zdrojovnky parametru skoku
    float vyskaSkoku;
    float jakCastoSkacu;


    //Pocitadla
    float pocitadloVystrelu;
    float pocitadloSkoku;

    //Ovladani ninji
    Ovladani ovladaniNinja;

    //Krev
    public Transform krev;

    //Instance krve, ktera pod bossem propada (to je od posledniho zivotu da se rict)
    Transform krevInstance;

    //Strela
    public Transform strela;
    public Transform poziceVystrelu;

    //Rozsekany boss
    public Transform krevSplash;
    Transform krevSplashInstance;

    //kolider
    BoxCollider2D kolider;

    //Achievmenty
    AchievmentyZasobnik achievmentyZasobnik;

    //Promenna zda se boss trefil a smrtel aby uz bylo jsou pri sviste vyhruz
    bool smrt;

    //Procenta zivotu
    float zivotyProgresValue = 1f;

    /// <summary>
    /// Draws the first shot and jump parameters here so FixedUpdate has valid thresholds before
    /// Start.
    /// </summary>
    void Awake () {

        tr = transform;
        rb = rigidbody2D;
        kolider = GetComponent<BoxCollider2D>();

        VygenerujParametryStrely();
        VygenerujParametrySkoku();
	}

    void Start(){

        ovladaniNinja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ovladani>();
        ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();

        //Zaloha zivotu pri startu
        pocetZivotuNaZacatku = pocetZivotu;

        // The health bar starts empty and is animated up toward zivotyProgresValue in Update.
        ninjaSystem.progresBoss.value = 0f;

        //Achievmenty
        achievmentyZasobnik = GameObject.FindWithTag("NinjaSystem").GetComponent<AchievmentyZasobnik>();
    }
	
	void FixedUpdate () {

        if(pocetZivotu>0){
            // The counters only grow after startHry is set in Update, so the boss neither shoots
            // nor jumps before the game starts.
            if(pocitadloVystrelu>=jakCastoStrilim){

                //Vystrelim s parametry ulozenymi v promennych a opet vygenerujim parametry prislusne strely
                Transform strelaInstance = Instantiate(strela, new Vector3(poziceVystrelu.position.x, poziceVystrelu.position.y + vyskaStrely), Quaternion.identity) as Transform;
                strelaInstance.GetComponent<Strileni>().rychlostStrely = rychlostStrely;
                VygenerujParametryStrely();
            }
            
            if(pocitadloSkoku>=jakCastoSkacu){

                //Skocim s parametrem ulozenym v promennych a opet vygenerujim parametry prislusneho skoku
                rb.velocity = new Vector2(rb.velocity.x, vyskaSkoku);
                VygenerujParametrySkoku();
            }
        }else if (krevSplashInstance!=null){

            //Posun instance splash krve na aktualni pozici bosse
            krevSplashInstance.position = tr.position;

        }
	}

    void Update() {

        //Pricteni casu pocitadlum od posledniho volani. Po startu hry
        if(ovladaniNinja.startHry){

            pocitadloVystrelu += Time.deltaTime;
            pocitadloSkoku += Time.deltaTime;

            //Debug - linka urcujici
            Debug.DrawLine(new Vector3(poziceVystrelu.position.x, poziceVystrelu.position.y), new Vector3(poziceVystrelu.position.x, poziceVystrelu.position.y + vyskaStrely));
        }


        //Animovane naplneni zivotu na HUDu
        ninjaSystem.progresBoss.value = Mathf.MoveTowards(ninjaSystem.progresBoss.value, zivotyProgresValue, Time.deltaTime * 0.5f);

        //Stekajici se krev, kapejici s bosse
        if(krevInstance!=null){
            //Instance se orientuje podle rotace bosse, takze pojede optimalnim smerem
            krevInstance.localPosition += Vector3.right * Time.deltaTime * 1;
        }
    }


    void VygenerujParametryStrely(){

        // Redrawing also resets the counter below. Each shot gets a new random delay, height and
        // speed.
        jakCastoStrilim = Random.Range(jakCastoStrilimRozsah.x, jakCastoStrilimRozsah.y);
        vyskaStrely = Random.Range(vyskaStrelyRozsah.x, vyskaStrelyRozsah.y);
        rychlostStrely = Random.Range(rychlostStrelyRozsah.x, rychlostStrelyRozsah.y);

        //Vynuluju pocatdlo, sdelujicimu evidenci svisti strely
        pocitadloVystrelu = 0;
    }

    void VygenerujParametrySkoku(){

        jakCastoSkacu = Random.Range(jakCastoSkacuRozsah.x, jakCastoSkacuRozsah.y);
        vyskaSkoku = Random.Range(vyskaSkokuRozsah.x, vyskaSkokuRozsah.y);

        //Vynuluj pocitadlo, sledujici skoky bosse
        pocitadloSkoku = 0;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        //Boss zasazen shurikenem
        if(other.tag=="Hvezdice"){

            // A star that hits during the death state is not destroyed.
            if(pocetZivotu>0){

                pocetZivotu--;

                // Example: 10 starting lives with 7 left gives 0.7 of the bar.
                zivotyProgresValue = (float)pocetZivotu/(float)pocetZivotuNaZacatku;

                //Pokud je zapnuta krev, vytvorim krev shurikenu
                if(ninjaSystem.krevZapnuta){
                    krevInstance = Instantiate(krev, other.transform.position, Quaternion.identity) as Transform;
                }

                //Odstranim tez shuriken
                Destroy(other.gameObject);
            }
            if(pocetZivotu<=0){

                //Boss umren, je zasazen i poslednim shurikenem
                smrt = true;

                //Deaktivujem kolider, aby uz dale neprisel do styku s ninjou a nestahnul mu
                //tak life
                kolider.enabled = false;

                //Instance rozsekaneho bosse pod kterou protekaji jednotlive snackety
                if(ninjaSystem.krevZapnuta){
                    krevSplashInstance = Instantiate(krevSplash, tr.position, Quaternion.identity) as Transform;
                }

                //Opet nechat vertital vejr
                rb.fixedAngle = false;
                rb.gravityScale = 0.4f;

                //Rozhazet snacket do caju
                rb.AddForce(new Vector2(Random.Range(-150f, 150f), 150f));
                rb.AddTorque(Random.Range(-150f, -250f));


                //Osetreni maximalni rychlosti
                rb.velocity = new Vector2(Mathf.Clamp(rb.velocity.x, -100, 100), Mathf.Clamp(rb.velocity.y, -100, 100));

                //Automaticke zniceni bosse
                Destroy(gameObject, 3);

                //Ulozeni info o zabiti bosse pro achievment
                int bossZabit = PlayerPrefs.GetInt("bossZabit") + 1;
                PlayerPrefs.SetInt("bossZabit",bossZabit);

                switch(bossZabit){

                    case 1:
                        // Only the public flag is set here. AchievmentyZasobnik saves and
                        // announces it on its next 0.5 s tick.
                        achievmentyZasobnik.thatFeeling = true;
                        break;
                    case 5:
                        achievmentyZasobnik.unstoppable = true;
                        break;
                    case 20:
                        achievmentyZasobnik.chosenOne = true;
                        break;

                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other){

        //Pokud do boss narazila Ninja a boss neumrel, Ninja v rytmu metalu umira taky
        if(other.gameObject.tag=="Player" && !smrt){
            ovladaniNinja.smrt = true;
        }
    }

}
