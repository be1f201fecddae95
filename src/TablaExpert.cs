using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The snake game on the TV. The board is a grid of ParceTableExpert cells, listed row by row from
/// the bottom left, brojKolona to a row. The snake moves one cell each vremeKoraka seconds and is
/// turned by swipes or arrow keys. Thirty apples open the exit; a wall or the snake's own body ends
/// the game, and PLAY (on krajIgre) starts a new one.
/// </summary>
public class TablaExpert : MonoBehaviour {

    public ParceTableExpert[] polja;
    public int brojKolona;
    public float vremeKoraka = 0.2f;
    public SnakeHelper snakeHelper;
    public ZvuciSveZmija zvuci;
    public GameObject krajIgre;

    // Indices into ZvuciSveZmija.zvuciSvi.
    const int zvukHrana = 0;
    const int zvukKraj = 1;
    const int jabukeZaIzlaz = 30;
    // Shortest swipe, in pixels.
    const float najkraciPotez = 30f;

    // Indexed by SmerKretanja.
    static readonly TipParceta[] glave = { TipParceta.GlavaDesno, TipParceta.GlavaLevo, TipParceta.GlavaGore, TipParceta.GlavaDole };
    static readonly TipParceta[] tela = { TipParceta.NormalnoDesno, TipParceta.NormalnoLevo, TipParceta.NormalnoGore, TipParceta.NormalnoDole };
    static readonly TipParceta[] repovi = { TipParceta.RepDesno, TipParceta.RepLevo, TipParceta.RepGore, TipParceta.RepDole };

    // The head comes first.
    private List<poljeMatrice> zmija = new List<poljeMatrice>();
    private poljeMatrice hrana;
    private SmerKretanja smer, sledeciSmer;
    private int brojJabuka;
    private float vreme;
    private bool igraTraje;
    private Vector3 pocetakPoteza;
    private bool potezPocet;

    void Start() {
        NovaIgra();
    }

    /// <summary>
    /// A snake of three cells in the middle of the board, heading right, and no apples eaten.
    /// </summary>
    public void NovaIgra() {
        krajIgre.SetActive(false);
        zmija.Clear();
        for (int i = 0; i < 3; i++) {
            zmija.Add(Polje(brojKolona / 2 - i, polja.Length / brojKolona / 2));
        }
        smer = sledeciSmer = SmerKretanja.Desno;
        brojJabuka = 0;
        snakeHelper.SetNumberOfApplesOnTv(0);
        vreme = 0;
        PostaviHranu();
        Prikazi();
        igraTraje = true;
    }

    void Update() {
        CitajUnos();
        if (!igraTraje) {
            return;
        }
        vreme += Time.deltaTime;
        if (vreme >= vremeKoraka) {
            vreme -= vremeKoraka;
            Korak();
        }
    }

    private void CitajUnos() {
        if (Input.GetKeyDown(KeyCode.RightArrow)) Okreni(SmerKretanja.Desno);
        if (Input.GetKeyDown(KeyCode.LeftArrow)) Okreni(SmerKretanja.Levo);
        if (Input.GetKeyDown(KeyCode.UpArrow)) Okreni(SmerKretanja.Gore);
        if (Input.GetKeyDown(KeyCode.DownArrow)) Okreni(SmerKretanja.Dole);

        if (Input.GetMouseButtonDown(0)) {
            pocetakPoteza = Input.mousePosition;
            potezPocet = true;
        }
        // A release whose press came before the game started (the tap that opened it) is no swipe.
        if (Input.GetMouseButtonUp(0) && potezPocet) {
            potezPocet = false;
            Vector3 potez = Input.mousePosition - pocetakPoteza;
            if (Mathf.Abs(potez.x) < najkraciPotez && Mathf.Abs(potez.y) < najkraciPotez) {
                return;
            }
            if (Mathf.Abs(potez.x) > Mathf.Abs(potez.y)) {
                Okreni(potez.x > 0 ? SmerKretanja.Desno : SmerKretanja.Levo);
            } else {
                Okreni(potez.y > 0 ? SmerKretanja.Gore : SmerKretanja.Dole);
            }
        }
    }

    /// <summary>
    /// The turn takes effect on the next step; the snake never turns straight back.
    /// </summary>
    private void Okreni(SmerKretanja novi) {
        if (novi != Suprotan(smer)) {
            sledeciSmer = novi;
        }
    }

    private void Korak() {
        smer = sledeciSmer;
        poljeMatrice glava = Pomereno(zmija[0], smer);
        bool jede = glava.x == hrana.x && glava.y == hrana.y;
        // Unless the snake grows, its tail leaves its cell in this step.
        int udaren = zmija.IndexOf(glava);
        if (glava.x < 0 || glava.x >= brojKolona || glava.y < 0 || glava.y >= polja.Length / brojKolona
            || udaren != -1 && (jede || udaren < zmija.Count - 1)) {
            KrajIgre();
            return;
        }
        zmija.Insert(0, glava);
        if (!jede) {
            zmija.RemoveAt(zmija.Count - 1);
        } else {
            brojJabuka++;
            zvuci.PustiZvuk(zvukHrana);
            if (brojJabuka == jabukeZaIzlaz) {
                igraTraje = false;
                snakeHelper.EndGame();
            } else {
                snakeHelper.SetNumberOfApplesOnTv(brojJabuka);
                PostaviHranu();
            }
        }
        Prikazi();
    }

    private void KrajIgre() {
        igraTraje = false;
        krajIgre.SetActive(true);
        zvuci.PustiZvuk(zvukKraj);
    }

    /// <summary>
    /// The apple goes on a random free cell.
    /// </summary>
    private void PostaviHranu() {
        List<poljeMatrice> slobodna = new List<poljeMatrice>();
        for (int i = 0; i < polja.Length; i++) {
            poljeMatrice p = Polje(i % brojKolona, i / brojKolona);
            if (!zmija.Contains(p)) {
                slobodna.Add(p);
            }
        }
        hrana = slobodna[Random.Range(0, slobodna.Count)];
    }

    private void Prikazi() {
        TipParceta[] tipovi = new TipParceta[polja.Length];
        for (int i = 0; i < tipovi.Length; i++) {
            tipovi[i] = TipParceta.PraznoPolje;
        }
        tipovi[hrana.y * brojKolona + hrana.x] = TipParceta.Hrana;
        for (int i = 0; i < zmija.Count; i++) {
            tipovi[zmija[i].y * brojKolona + zmija[i].x] = Deo(i);
        }
        for (int i = 0; i < polja.Length; i++) {
            polja[i].UkljuciDeo(tipovi[i], 0);
        }
    }

    /// <summary>
    /// The head faces where the snake goes, and the body and tail where that cell moves next. A
    /// corner joins two sides: Krivina1 up and right, Krivina2 down and right, Krivina3 down and
    /// left, Krivina4 up and left.
    /// </summary>
    private TipParceta Deo(int i) {
        if (i == 0) {
            return glave[(int)smer];
        }
        SmerKretanja napred = Smer(zmija[i], zmija[i - 1]);
        if (i == zmija.Count - 1) {
            return repovi[(int)napred];
        }
        SmerKretanja nazad = Suprotan(Smer(zmija[i + 1], zmija[i]));
        if (nazad == Suprotan(napred)) {
            return tela[(int)napred];
        }
        bool desno = napred == SmerKretanja.Desno || nazad == SmerKretanja.Desno;
        if (napred == SmerKretanja.Gore || nazad == SmerKretanja.Gore) {
            return desno ? TipParceta.Krivina1 : TipParceta.Krivina4;
        }
        return desno ? TipParceta.Krivina2 : TipParceta.Krivina3;
    }

    private static poljeMatrice Polje(int x, int y) {
        poljeMatrice p;
        p.x = x;
        p.y = y;
        return p;
    }

    private static poljeMatrice Pomereno(poljeMatrice p, SmerKretanja s) {
        if (s == SmerKretanja.Desno) return Polje(p.x + 1, p.y);
        if (s == SmerKretanja.Levo) return Polje(p.x - 1, p.y);
        if (s == SmerKretanja.Gore) return Polje(p.x, p.y + 1);
        return Polje(p.x, p.y - 1);
    }

    // From a cell to its neighbour.
    private static SmerKretanja Smer(poljeMatrice od, poljeMatrice ka) {
        if (ka.x > od.x) return SmerKretanja.Desno;
        if (ka.x < od.x) return SmerKretanja.Levo;
        return ka.y > od.y ? SmerKretanja.Gore : SmerKretanja.Dole;
    }

    // Desno and Levo, Gore and Dole are neighbours in SmerKretanja's order.
    private static SmerKretanja Suprotan(SmerKretanja s) {
        return (SmerKretanja)((int)s ^ 1);
    }
}
