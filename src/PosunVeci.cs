using UnityEngine;

/// <summary>
/// Moves the object between its start position and cilovaPozice by sweeping faze from 0 to 1 and
/// back.
/// </summary>
public class PosunVeci : MonoBehaviour {
    
    private Vector2 startovniPozice;
	public Vector2 cilovaPozice;
	public float rychlostPosunu = 2f;
	public float zacatekPosunu;
	public int pocetPosunu;
	private int pocetPosunuProvedenych;
	public bool aktivujBezOdstartovani = true;
	private bool smerDopredu = true;
	private bool smerPredchozi = true;
	private Transform tr;
	private Ovladani ovladani;
	public bool zastavKdyzUmre;
    /// <summary>
    /// A starting faze between 0 and 1 puts the object partway along its path.
    /// </summary>
    public float faze;

    private float pocitadlo;

    public bool pouzeDopredu;

    // Use this for initialization
    void Start()
    {
        // Captured in Start as a local position, so cilovaPozice is in the same parent space.
        startovniPozice = new Vector3(transform.localPosition.x, transform.localPosition.y);
        tr = transform;
        ovladani = GameObject.FindWithTag("Player").GetComponent<Ovladani>();
    }

    // Update is called once per frame
    void Update()
    {
        if(ovladani.startHry || aktivujBezOdstartovani)
        {
            pocitadlo += Time.deltaTime;

            // pocetPosunu 0 means no limit. Each direction change counts once, so 2 is one trip
            // out and back.
            if(pocetPosunu == 0 || pocetPosunu > pocetPosunuProvedenych ) //pokud pocet posunu je 0, tak se provadi furt dokola, neomezene
            {
                // With zastavKdyzUmre set, movement freezes once the player dies.
                if(!(ovladani.smrt) || !(zastavKdyzUmre)) //pokud to je enemies s parametrem zastavit posun pri umrti ninji, provede se pouze kdyz ninja neumrela
                {
                    // zacatekPosunu is a delay in seconds from when movement is allowed.
                    if (pocitadlo > zacatekPosunu) //kontroluj zda po nebo time umoznil udelat prvni posun
                    {
                        #region Provedeni posunu
                        //proved posun v zavislosti na used parametrech, a jestli jsem po zmene smeru posunu v opacnem smeru
                        if (faze <= 1 && smerDopredu)
                        {
                            // faze can overshoot 1 for one frame, but Lerp clamps it, so the
                            // object stops exactly on the target.
                            faze += Time.deltaTime * rychlostPosunu;
                            tr.localPosition = new Vector3(Mathf.Lerp(startovniPozice.x, cilovaPozice.x, faze), Mathf.Lerp(startovniPozice.y, cilovaPozice.y, faze), 0f);
                        }
                        else if (pouzeDopredu)
                        {
                            // One-way mode snaps back to start and counts one move per pass.
                            faze = 0f;
                            pocetPosunuProvedenych++;
                        }
                        else
                        {
                            smerDopredu = false;
                        }

                        // The return leg begins in the same frame the direction flips.
                        if (faze >= 0 && !smerDopredu)
                        {
                            faze -= Time.deltaTime * rychlostPosunu;
                            tr.localPosition = new Vector3(Mathf.Lerp(startovniPozice.x, cilovaPozice.x, faze), Mathf.Lerp(startovniPozice.y, cilovaPozice.y, faze), 0f);
                        }
                        else
                        {
                            smerDopredu = true;
                        }

                        if (smerPredchozi != smerDopredu)
                        {
                            pocetPosunuProvedenych++;
                        }

                        smerPredchozi = smerDopredu;
                        #endregion
                    }
                }
            }
        }
    }
}
