/*
 * Runs a piano tile game on a grid of sixteen buttons, Button1 to Button16, where buttons 5 to 8
 * form the row the player taps. A chosen song is an array of strings with one entry per grid row.
 * Init turns that array into how many black tiles each row shows, and the tap handlers check each
 * tap against it. Once a row is complete, ChuyenMau runs from Update a moment later: it plays that
 * row's notes, shifts every row down by one and fills the top row. Update also keeps the running
 * score, times the gap between the two taps of a two-tile row, and shows the result canvas after a
 * fail or the finish. PlayerPrefs carries the song choice, best scores, a play counter and the
 * Google Play Games flag across runs, and the remaining public methods are UI button handlers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using GooglePlayGames;

/// <summary>
/// All game state lives in fields of this component, shared by the UI handlers and Update. The
/// object needs at least 65 AudioSource components, because PlayPiano uses Au[0] to Au[60] and
/// Start takes Au[61] to Au[64] as UI sounds.
/// </summary>
public class MainScript : MonoBehaviour
{
    /// <summary>
    /// BlackS marks a tile still to be tapped. The handlers and the miss check compare a tile's
    /// sprite by reference against it, so assigning any other sprite to a tile changes how a tap on
    /// it is judged.
    /// </summary>
    public Sprite BlackS;
    /// <summary>
    /// WhiteS fills the non-target tiles of a new top row and is the colour a tile blinks against
    /// after a wrong tap.
    /// </summary>
    public Sprite WhiteS;
    /// <summary>
    /// TranS blanks rows once the song has no entries left for them.
    /// </summary>
    public Sprite TranS;
    /// <summary>
    /// BlueS marks a tapped tile. Because a blue tile is no longer BlackS, a second tap on the same
    /// tile counts as a wrong tap.
    /// </summary>
    public Sprite BlueS;
    /// <summary>
    /// RedS alternates with the blinking tile's own colour and is the result image after a fail.
    /// </summary>
    public Sprite RedS;
    /// <summary>
    /// GreenS replaces the result image when the song is finished.
    /// </summary>
    public Sprite GreenS;
    public Sprite PlayGameS;
    /// <summary>
    /// PlayGameGachS is shown when the stored PlayGame flag is 1, and PlayGameS when it is 0.
    /// </summary>
    public Sprite PlayGameGachS;
    /// <summary>
    /// Set only from the sign-in callbacks; Start and TopClick read it to decide whether to report
    /// to Google Play Games or sign in again.
    /// </summary>
    private bool DaLogin;
    private GameObject bti;
    private GameObject btj;
    private GameObject ImageGO;
    private GameObject TextGO;
    private GameObject EasyGO;
    private GameObject HardGO;
    private GameObject ScoreGO;
    private Image imi;
    private Image imj;

    private bool IsEasy;
    /// <summary>
    /// Starts high so that Awake's comparisons bring it down to the length of the shortest song
    /// array; Update uses it in the score divisor.
    /// </summary>
    private int DoDaiMin = 9999;

    private GameObject gox;
    private Image imx;
    private AudioSource ClickS;
    private AudioSource FinishS;
    private AudioSource FailS;
    private AudioSource HSS;

    /// <summary>
    /// KTChuyenMau and TGChuyenMau schedule ChuyenMau. A completed row sets both, and Update runs
    /// the shift once more than 0.05 seconds have passed.
    /// </summary>
    private float TGChuyenMau;
    private bool KTChuyenMau;

    /// <summary>
    /// Canvas references found by name in Start. The handlers and Update show and hide them to move
    /// between the start, song list, play, guide, quit and result screens.
    /// </summary>
    private Canvas CanStart;
    private Canvas CanGO;
    private Canvas CanPlay;
    private Canvas CanChe;
    private Canvas CanGuide;
    private Canvas CanSong;
    private Canvas CanNen;
    private Canvas CanQuit;
    private AudioSource[] Au;
    /// <summary>
    /// KTPhim1 is raised by the first tap of a two-tile row, and TGPhim1 records when it happened.
    /// Update treats the row as missed if its other tile is still black after TGGiuaHaiPhim
    /// seconds.
    /// </summary>
    private bool KTPhim1;
    private float TGPhim1;

    /// <summary>
    /// The allowed time, in seconds, between the two taps of a two-tile row.
    /// </summary>
    private float TGGiuaHaiPhim = 0.2f;

    /// <summary>
    /// Number of tiles to tap for each song entry, always 1 or 2, filled by Init.
    /// </summary>
    public int[] MotHai;
    /// <summary>
    /// DoDaiBai is the entry count of the chosen song, and BienChay is the index of the entry now
    /// in the tapping row, starting at 0.
    /// </summary>
    public int DoDaiBai;
    public int BienChay;
    private float DemBlink;

    /// <summary>
    /// Time.time when the blink or the finish began; the result canvas appears one second after it.
    /// </summary>
    public float BDDemBlink;
    /// <summary>
    /// While KTBlink is set, Update calls BlinkB every frame for the button named in ButtonBiBlink,
    /// alternating red with MauBiBlink.
    /// </summary>
    private bool KTBlink;
    private string ButtonBiBlink;
    private Sprite MauBiBlink;

    /// <summary>
    /// CrScore is CS truncated at the end of each Update. Lower is better, because the best-score
    /// checks keep the smaller value.
    /// </summary>
    public int CrScore;
    private float CS;

    /// <summary>
    /// BatDau is set by the first tap, and KetThuc by a fail or the finish. Taps are judged only
    /// while BatDau is true and KetThuc is false.
    /// </summary>
    public bool BatDau;
    public bool KetThuc;
    /// <summary>
    /// Time.time of the first tap, the zero point for TongTG.
    /// </summary>
    private float BatDauDem;

    public float TongTG;

    /// <summary>
    /// Kt5 to Kt8 record which tapping-row buttons have been hit in the current row; ChuyenMau
    /// clears them.
    /// </summary>
    public bool Kt5;
    public bool Kt6;
    public bool Kt7;
    public bool Kt8;

    public int ktint;

    /// <summary>
    /// A song is an array of strings, one per row. Each character selects a sound in PlayPiano, all
    /// characters of one entry play together, and an entry's length decides whether its row shows
    /// one black tile or two.
    /// </summary>
    private string[] Bai1 = new string[]
    {
        "f", "D", "f", "D", "f", "a", "d", "s", "p6", "0", "e", "t", "u", "p", "3a", "0", "u", "O", "a", "6s", "0", "e", "u",
        "f", "D", "f", "D", "f", "a", "d", "s", "p6", "0", "e", "t", "u", "p", "3a", "0", "W", "u", "s", "a", "6p", "0", "e",
        "f", "D", "f", "D", "f", "a", "d", "s", "p6", "0", "e", "t", "u", "p", "3a", "0", "u", "O", "a", "6s", "0", "e", "u",
        "f", "D", "f", "D", "f", "a", "d", "s", "p6", "0", "e", "t", "u", "p", "3a", "0", "W", "u", "s", "a", "6p", "0", "e",
        "t", "u", "p", "3a", "0", "W", "u", "s", "a", "6p", "0", "e",
        "a", "s", "d", "8f", "w", "t", "o", "g", "f", "5d", "w", "r", "i", "f", "d", "6s", "0", "e", "u", "d", "s", "3a", "0", "u", "u",
        "f", "u", "f", "f", "x", "D", "f", "D", "f", "D", "f", "D", "f", "D", "f", "D",
        "f", "a", "d", "s", "p6", "0", "e", "t", "u", "p", "3a", "0", "W", "u", "s", "a", "6p"
    };

    private string[] Bai2 = new string[]
    {
        "5", "9", "E", "9", "E", "9", "E", "9",
        "h", "h5", "j", "j9", "J", "JE", "j", "j9", "h", "hE",
        "d", "d9", "P", "Pw", "o", "oE", "g", "g8", "D", "Dw", "d", "DY", "g", "Dw", "g", "D", "t", "Y", "4", "D", "D8",
        "g", "ge", "h", "h8", "j", "j", "e", "g", "g", "8", "s", "se", "D", "D^", "d", "dq", "s", "dE", "D", "d9", "Q", "t", "z", "d5",
        "o9", "P", "dE", "s", "d9", "oE", "P", "d9", "s", "d5", "o9", "P",
        "DE", "d", "D8", "ow", "P", "Dt", "d", "Dw", "Dt", "d", "DY", "f", "g4", "g8", "h", "ge", "h", "d^", "q", "6", "z5", "h9",
        "J", "zE", "l", "z9", "hE", "J", "z9", "l", "z5", "h9", "J", "ZE", "z", "Z8", "hw", "J", "ZY", "z", "Zw", "Zt", "z", "ZY",
        "x", "c4", "c8", "v", "ce", "v", "z^", "q", "6", "J5", "9", "d", "dE", "D", "D8", "w", "s", "jY", "h", "j4", "8", "s", "se", "d", "d^",
        "Pq", "P", "h6", "g", "h5", "9", "P", "PE", "s", "s6", "(", "p", "dw", "s", "d9", "e",
        "I", "J5", "9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "d^", "q", "6",
        "J5", "J9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "h5", "9",
        "w", "E", "w", "9", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vhq", "cg8", "zd^", "q",
        "E", "y", "^", "q", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vh", "cg", "h5", "v", "9",
        "E", "y", "o", "P", "d5", "o9", "P", "dE", "s", "d9", "oE", "P", "d9", "s", "d5", "o9", "P",
        "DE", "d", "D8", "ow", "P", "DY", "d", "Dw", "Dt", "d", "DY", "f", "g4", "g8", "h", "ge", "h", "d^", "q", "6", "z5", "h9",
        "J", "zE", "l", "z9", "hE", "J", "z9", "l", "z5", "h9", "J", "ZE", "z", "Z8", "hw", "J", "ZY", "z", "w", "Z", "Zt", "z", "ZY",
        "x", "c4", "c8", "v", "ce", "v", "z^", "q", "6", "J5", "9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "d^", "q", "6",
        "J5", "J9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "h5", "9",
        "w", "E", "w", "9", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vhq", "cge", "zd^", "q",
        "E", "y", "^", "q", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vh", "cg", "h5", "v", "9",
        "E", "y", "o", "P",
        "h", "h5", "j", "j9", "J", "JE", "j", "j9", "h", "hE",
        "d", "d9", "P", "Pw", "o", "oE", "g", "g8", "D", "Dw", "d", "DY", "g", "Dw", "g", "D", "t", "Y", "4", "D", "D8",
        "g", "ge", "h", "h8", "j", "j", "e", "g", "g", "8", "s", "se", "D", "D^", "d", "dq", "s", "dE", "D", "d9", "Q", "t", "z", "d5",
        "o9", "P", "dE", "s", "d9", "oE", "P", "d9", "s", "d5", "o9", "P",
        "DE", "d", "D8", "ow", "P", "Dt", "d", "Dw", "Dt", "d", "DY", "f", "g4", "g8", "h", "ge", "h", "d^", "q", "6", "z5", "h9",
        "J", "zE", "l", "z9", "hE", "J", "z9", "l", "z5", "h9", "J", "ZE", "z", "Z8", "hw", "J", "ZY", "z", "Zw", "Zt", "z", "ZY",
        "x", "c4", "c8", "v", "ce", "v", "z^", "q", "6", "J5", "9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "d^", "q", "6",
        "J5", "J9", "J", "JE", "l", "l8", "w", "J", "jY", "h", "g4", "8", "g", "he", "g", "h5", "9",
        "w", "E", "w", "9", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vhq", "cge", "zd^", "q",
        "E", "y", "^", "q", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vhq", "cge", "h5", "v9",
        "w", "E", "w", "9", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vhq", "cge", "zd^", "q",
        "E", "y", "^", "q", "BJ5", "9", "BJw", "BJE", "BJw", "mlE", "ml8", "w", "t", "BJY", "bjt", "vhw", "cg4", "8", "q", "cge", "vh", "cg", "h5", "v", "9",
        "e", "oE"
    };

    private string[] Bai3 = new string[]
    {
        "kq", "t", "lo", "jp", "s", "g", "fo", "9", "ge", "u", "i", "gp", "fs",
        "g", "x", "E", "i", "cs", "zd", "g", "x", "l", "e", "u", "s", "f", "gy", "hp", "js", "J", "w", "y", "j",
        "J", "j", "h", "t", "i", "g", "h", "g", "s", "q", "jt", "i", "p", "0", "E", "Y", "o", "9", "e", "y", "o",
        "I", "j", "J", "l", "i", "s", "d", "g", "q", "t", "i", "j", "J", "l", "h", "s", "g0", "f", "he", "p", "ge", "i",
        "jp", "J", "y", "js", "J", "t", "lg", "P", "h", "jq", "t", "p", "h", "jtq", "lt", "f", "gp", "e", "i", "f", "gs8",
        "je", "ft", "g8", "dp", "q", "t", "y", "d6", "fq", "gs", "jq", "J", "9", "js", "J", "lg", "s", "l", "8", "E", "t", "y",
        "ut", "l", "x", "c", "4", "s8", "fw", "ge", "t", "li", "xq", "cj4", "6", "sq", "fw", "ge", "t", "li", "xw", "cjq", "^", "xhq", "t", "zgi", "E", "xh", "E", "l",
        "s6", "0", "ft", "e", "lf", "z0", "xhw", "cj", "^", "gq", "xt", "z", "d0", "gr", "lt", "l", "s6", "f0", "ht", "g", "P", "le", "jz", "J", "4", "js9", "E", "J", "i",
        "lg", "s", "z", "g8", "x", "t", "zi", "x", "z", "l", "ls", "x", "c", "4", "s8", "fw", "gpe", "t", "li", "xq", "cj", "w6", "sq", "fe", "gp", "i", "lq", "xw", "cj",
        "^", "vq", "ct", "bzi", "P", "B", "b", "v", "lw6", "0", "t", "hu", "l", "zg0", "xhw", "cj", "^", "gq", "xt", "z", "d0", "hr", "lt", "l", "s6", "f0", "ht", "g", "p9",
        "le", "ju", "J", "q5", "js9", "E", "h", "g", "s8", "i", "jt", "hi", "P", "g", "P", "p", "o",
        "ot4", "8", "w", "e", "t", "o", "p", "s", "4qi"
    };

    private string[] Bai4 = new string[]
    {
        "w", "t", "y", "8y", "u", "u", "w", "t", "w", "t", "y", "u", "5y", "o", "o", "w", "r", "w", "o", "p", "a", "6a", "s", "tus", "t",
        "u", "d", "d", "f", "d", "s", "3a", "w", "r", "w", "3", "s", "a", "o", "qo", "p", "p", "t", "i", "t", "o", "i", "3i", "o", "o", "w", "r", "w",
        "t", "y", "9u", "i", "eyi", "e", "y", "e", "o", "i", "5u", "w", "r", "i", "u", "5y",
        "w", "t", "y", "8y", "u", "u", "w", "t", "w", "t", "y", "u", "5y", "o", "o", "w", "r", "w", "o", "p", "a", "6a", "s", "tus", "t",
        "u", "d", "d", "f", "d", "s", "3a", "w", "r", "w", "3", "s", "a", "o", "qo", "p", "p", "t", "i", "t", "o", "i", "3i", "o", "o", "w", "r", "w",
        "t", "y", "9u", "i", "eyi", "e",
        "5t", "9", "r", "8t", "0", "w", "t", "u", "t", "u", "o", "qp", "t", "i", "t", "q", "r", "t", "p",
        "3o", "w", "r", "w", "6", "r", "t", "o", "9o", "i", "wyi", "u", "5u", "y",
        "w", "t", "y", "8y", "u", "u", "w", "8", "t", "u", "o", "qp", "t", "u", "t", "7", "a", "a", "p",
        "3o", "w", "r", "u", "i", "6o", "i", "u", "9i", "w", "o", "w", "9p", "t", "a", "s", "wf", "y", "o", "y", "wd",
        "w", "t", "y", "8y", "u", "u", "w", "t", "w", "t", "y", "u", "5y", "o", "o", "w", "r", "w", "o", "p", "a", "6a", "s", "tus", "t",
        "u", "d", "d", "f", "d", "s", "3a", "w", "r", "w", "3", "s", "a", "s", "a", "o", "qo", "p", "p", "t", "i", "t", "p", "o", "i", "3i", "o", "o", "w", "r", "w",
        "t", "y", "9u", "i", "eyi", "e",
        "5t", "9", "r", "8t", "0", "w", "t", "u", "s", "a", "o", "qo", "p", "p", "t", "i", "o", "i", "3i", "o", "o", "w", "r",
        "t", "y", "9u", "i", "i", "e", "5t", "9", "r", "8t", "0", "w", "t", "8", "0", "w", "t", "u"
    };

    private string[] Bai5 = new string[]
    {
        "el", "k", "l", "k", "il", "h", "l", "g", "s", "f", "el", "k", "l", "k", "il", "h", "l", "g", "s", "f", "el", "s", "k", "l", "s", "f",
        "k", "l", "i", "o", "h", "l", "o", "h", "g", "o", "tf", "o", "g", "o", "h", "o", "f", "wd", "y", "o", "p", "d", "s", "a", "es", "u", "o", "s", "f", "u", "s", "d", "qf", "i", "p",
        "d", "f", "i", "f", "g", "th", "o", "s", "d", "h", "o", "g", "f", "wd", "y", "o", "p", "d",
        "e", "s", "f", "l", "s", "k", "l", "s", "f", "k", "l", "i", "o", "h", "l", "o", "h", "g", "tf", "o", "g", "o", "h", "x", "oz", "z", "x", "l", "k", "el", "s", "f",
        "l", "s", "d", "qf", "i", "p", "d", "f", "i", "f", "g", "th", "o", "s", "d", "h", "o", "g", "f", "wd", "y", "o", "p",
        "s", "d", "s", "a", "es", "u", "o", "u", "s", "d", "s", "a", "qs", "i", "o", "i", "s", "d", "s", "a", "ts", "d", "f", "g", "h", "f", "d", "s", "wa", "y", "o", "p",
        "s", "d", "s", "a", "es", "u", "o", "u", "s", "d", "s", "a", "qs", "i", "o", "i", "s", "d", "s", "a", "ts", "d", "f", "g", "h", "f", "d", "s", "wa", "y", "o", "p",
        "s", "s", "d", "s", "a", "es", "u", "o", "u", "s", "s", "d", "s", "a", "qs", "i", "o", "i", "s", "s", "d", "s", "a", "ts", "d", "f", "g", "h", "f", "d", "s", "wa", "y", "o", "p",
        "s", "s", "d", "s", "a", "es", "u", "o", "u", "s", "s", "d", "s", "a", "qs", "i", "o", "i", "s", "d", "s", "a", "ts", "d", "f", "g", "h", "f", "d", "s", "wa", "y", "o", "p",
        "a", "s", "f", "h", "e", "s", "f", "l", "k", "l", "k", "il", "h", "l", "g", "tf", "g", "h", "f", "wd", "y", "o", "s", "a", "es", "u", "o", "s", "d", "qf", "i", "p",
        "f", "g", "th", "o", "s", "g", "f", "wd", "y", "o", "p",
        "e", "s", "f", "l", "k", "l", "k", "il", "h", "l", "g", "tf", "g", "h", "x", "oz", "o", "s", "a", "es", "u", "o", "s", "d", "qf", "i", "p",
        "f", "g", "th", "o", "s", "g", "f", "wd", "y", "o", "p", "e", "u", "o", "s"
    };

    private string[] Bai6 = new string[]
    {
        "u", "p", "a", "6s", "0", "t", "a", "9s", "e", "u", "5s", "9d", "ra", "p", "0a", "w", "ua", "qa", "s", "ep", "o", "9p",
        "e", "i", "o", "0u", "7", "0", "Q", "Wu", "p", "a", "6s", "0", "t", "a", "9s", "e", "i", "5s", "9d", "ra", "p", "0a", "w",
        "ua", "qa", "s", "ep", "o", "9p",
        "e", "i", "o", "6p", "0", "e", "r", "tu", "p", "a", "6s", "0", "t", "a", "9s", "e", "u", "ws", "9d", "ra", "p", "0a", "w",
        "ua", "qa", "s", "ep", "o", "9p",
        "e", "i", "o", "0u", "7", "0", "Q", "Wu", "p", "a", "6s", "0", "t", "a", "9s", "e", "i", "ws", "9d", "ra", "p", "0a", "w",
        "ua", "qa", "s", "ep", "o", "9p",
        "e", "i", "o", "6p", "0", "e", "r", "ta", "s", "h", "qj", "t", "p", "9j", "k", "rh", "ig", "0h", "r", "oa", "6", "0a", "rs",
        "uf", "9g", "e", "i", "p", "5g", "9h", "af", "os", "0f", "u", "r", "ea", "5s", "h", "qj", "t", "p", "9j", "k", "rh", "ig",
        "0h", "r", "oa", "6h", "j", "rg", "uf", "9g", "e", "i", "p", "5g", "9h", "af", "od", "0f", "r", "u", "I", "Ou",
        "p", "a", "6p", "0", "e", "r", "t", "qa", "s", "ep", "o", "9p", "e", "i",
        "o", "6p", "0", "e", "r", "6tup"
    };

    private string[] Bai7 = new string[]
    {
        "s8", "w", "Y", "s", "d9", "iw", "oy", "a", "D(", "ot", "s", "h", "h0", "P", "su", "P", "H", "O", "hi", "q", "g", "D", "Y", "o", "st", "s", "i9", "OW", "s", "s5", "t", "i",
        "a", "s8", "ow", "h", "g", "h", "ir", "oy", "o", "s", "Y", "h", "g", "h0", "P", "su", "h", "H", "O", "hi", "g", "D", "Y", "o", "s", "D", "g", "d5", "i", "sr",
        "a", "s8", "ow", "h", "g", "h0", "r", "y", "i", "s", "st", "Y", "h", "g", "h0", "t", "P", "h", "gq", "t", "hi", "g", "D", "Y", "o", "s8", "D%", "s", "g", "h5",
        "9", "r", "w", "l", "W", "Y", "O", "l", "D", "kw", "ly", "zr", "Z", "o", "t", "zo", "ls", "H", "J", "l", "h", "g", "D", "dw", "h", "ai", "D", "d", "s", "o", "P",
        "o", "ls", "W", "Y", "O", "ls", "D", "kw", "ly", "zr", "Z", "o", "t", "zo", "ld", "H", "J", "l", "h", "g", "D", "h", "dw", "ly", "k", "li", "o",
        "s8", "ow", "h", "g", "h0", "r", "y", "o", "s", "st", "Y", "h", "g", "h0", "t", "o", "h", "gq", "t", "hi", "gq", "D", "Y", "o", "s8", "D%", "g", "d5", "9",
        "aw", "o5", "s", "s8", "o", "h", "g", "h0", "r", "y", "o", "s", "ot", "Y", "h", "g", "h0", "t", "u", "P", "h", "gq", "t", "hi", "q", "g", "D", "Y", "o", "st",
        "D", "s", "g", "h5", "9", "rw", "y5", "ls", "W", "Y", "O", "ls", "D", "k5", "ls", "zd", "Z", "z", "lt", "H", "J", "l", "h4", "g", "D", "dq", "h",
        "a", "D", "dw", "sy", "w", "^", "w", "E", "^", "ls", "W", "Y", "O", "ls", "D", "k5", "ls", "zd", "Z", "z", "lt", "H", "J", "l", "hs4", "g", "D", "h",
        "dq", "l", "kq", "l", "D", "8", "w", "t", "Y", "o", "s", "D", "ls", "ls", "kw", "ly", "zr", "Z", "o", "t", "zo", "ls", "H", "J", "l", "hw", "g", "D", "dw", "h", "ai",
        "D", "do", "s", "o", "P", "o", "ls", "W", "Y", "O", "ls", "D", "kw", "ly", "zr", "Z", "o", "t", "zo", "ld", "H", "J", "l", "hw", "g", "D", "hw", "l", "k", "l", "t",
        "o", "d", "D", "P", "D", "ls", "W", "Y", "O", "ls", "D", "kw", "ly", "zr", "Z", "o", "t", "zo", "ls", "H", "J", "l", "hw", "g", "D", "dw", "h", "ai", "D", "do", "s",
        "o", "P", "o", "l", "W", "Y", "O", "l", "D", "kw", "ly", "zr", "Z", "o", "t", "zo", "ls", "H", "J", "l", "hw", "g", "D", "hw", "ly", "ki", "lhot"
    };

    /// <summary>
    /// The song array in use, chosen in Start from the BaiChon preference or later by the song
    /// buttons.
    /// </summary>
    private string[] BaiDuocChon;

    // Use this for initialization
    void Awake()
    {
        // After these seven checks DoDaiMin holds the smallest of the seven array lengths; for
        // example, it ends at 120 if the shortest song has 120 entries.
        if (DoDaiMin > (Bai1.Length)) { DoDaiMin = Bai1.Length; }
        if (DoDaiMin > (Bai2.Length)) { DoDaiMin = Bai2.Length; }
        if (DoDaiMin > (Bai3.Length)) { DoDaiMin = Bai3.Length; }
        if (DoDaiMin > (Bai4.Length)) { DoDaiMin = Bai4.Length; }
        if (DoDaiMin > (Bai5.Length)) { DoDaiMin = Bai5.Length; }
        if (DoDaiMin > (Bai6.Length)) { DoDaiMin = Bai6.Length; }
        if (DoDaiMin > (Bai7.Length)) { DoDaiMin = Bai7.Length; }

        // Keeps the device screen from sleeping while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;       
        
        // Defaults are written only for missing keys, so values stored by earlier runs survive.
        if (!PlayerPrefs.HasKey("PlayGame")) { PlayerPrefs.SetInt("PlayGame", 1) ; }
        if (!PlayerPrefs.HasKey("Un1")) { PlayerPrefs.SetInt("Un1", 0); }
        if (!PlayerPrefs.HasKey("Un2")) { PlayerPrefs.SetInt("Un2", 0); }
        if (!PlayerPrefs.HasKey("Un3")) { PlayerPrefs.SetInt("Un3", 0); }
        if (!PlayerPrefs.HasKey("Un4")) { PlayerPrefs.SetInt("Un4", 0); }
        if (!PlayerPrefs.HasKey("Un5")) { PlayerPrefs.SetInt("Un5", 0); }

        gox = GameObject.Find("ButtonPlayGame");
        imx = gox.GetComponent<Image>();
        // With the flag on, sign-in starts at once. DaLogin becomes true only when the callback
        // reports success, so code that runs before then sees false.
        if (PlayerPrefs.GetInt("PlayGame") == 1)
        {
            imx.sprite = PlayGameGachS;            
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                if (success) DaLogin = true;
            });
        }
        else
        {
            imx.sprite = PlayGameS;            
        }
        if (!PlayerPrefs.HasKey("BaiChon")) { PlayerPrefs.SetInt("BaiChon", 1); }

        // Best scores start at 9999, so a first finished run scoring below that replaces them.
        if (!PlayerPrefs.HasKey("HighScoreHard")) { PlayerPrefs.SetInt("HighScoreHard", 9999); }
        if (!PlayerPrefs.HasKey("HighScoreEasy")) { PlayerPrefs.SetInt("HighScoreEasy", 9999); }
        if (!PlayerPrefs.HasKey("PlayGame")) { PlayerPrefs.SetInt("PlayGame", 1) ; }
        if (!PlayerPrefs.HasKey("SoLanPlay")) { PlayerPrefs.SetInt("SoLanPlay", 0); }
        // Counts every Awake, so each load of this scene adds one; Start uses the count for ads
        // and achievements.
        PlayerPrefs.SetInt("SoLanPlay", PlayerPrefs.GetInt("SoLanPlay") + 1);        
    }
    void Start()
    {

        // A count of 3, 6, 9 and so on makes the interstitial call; any other count makes the
        // banner call.
        if (PlayerPrefs.GetInt("SoLanPlay") % 3 == 0)
        {
            AdmobVNTIS_Interstitial._showInterstitial();//video quang cao
        } else
        {
            AdmobVNTIS._showBanner();//banner
        }
        // Achievements are reported only if sign-in has already succeeded by the time Start runs.
        // Each Un flag is set to 1 before its report, whatever the callback returns, so each
        // report is sent at most once.
        if (DaLogin)
        {
            if ((PlayerPrefs.GetInt("Un1") == 0) && (PlayerPrefs.GetInt("SoLanPlay") > 10)) { PlayerPrefs.SetInt("Un1", 1); Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => { }); }
            if ((PlayerPrefs.GetInt("Un2") == 0) && (PlayerPrefs.GetInt("SoLanPlay") > 100)) { PlayerPrefs.SetInt("Un2", 1); Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) => { }); }
            if ((PlayerPrefs.GetInt("Un3") == 0) && (PlayerPrefs.GetInt("SoLanPlay") > 200)) { PlayerPrefs.SetInt("Un3", 1); Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool success) => { }); }
            if ((PlayerPrefs.GetInt("Un4") == 0) && (PlayerPrefs.GetInt("SoLanPlay") > 300)) { PlayerPrefs.SetInt("Un4", 1); Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool success) => { }); }
            if ((PlayerPrefs.GetInt("Un5") == 0) && (PlayerPrefs.GetInt("SoLanPlay") > 500)) { PlayerPrefs.SetInt("Un5", 1); Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => { }); }
        }
        // Only the start canvas is shown at first; every other canvas is turned on later by a
        // handler or by Update.
        CanStart = GameObject.Find("CanvasStart").GetComponent<Canvas>();
        CanStart.enabled = true;
        CanGO = GameObject.Find("CanvasGO").GetComponent<Canvas>();
        CanGO.enabled = false;
        CanChe = GameObject.Find("CanvasChe").GetComponent<Canvas>();
        CanChe.enabled = false;
        CanSong = GameObject.Find("CanvasSong").GetComponent<Canvas>();
        CanSong.enabled = false;
        CanPlay = GameObject.Find("CanvasPlay").GetComponent<Canvas>();
        CanPlay.enabled = false;
        CanGuide = GameObject.Find("CanvasGuide").GetComponent<Canvas>();
        CanGuide.enabled = false;
        CanNen = GameObject.Find("CanvasNen").GetComponent<Canvas>();
        CanNen.enabled = false;
        CanQuit = GameObject.Find("CanvasQuit").GetComponent<Canvas>();
        CanQuit.enabled = false;

        // Repeats Awake's choice of button sprite from the stored flag.
        gox = GameObject.Find("ButtonPlayGame");
        imx = gox.GetComponent<Image>();
        if (PlayerPrefs.GetInt("PlayGame") == 1)
        {
            imx.sprite = PlayGameGachS;
        }
        else
        {
            imx.sprite = PlayGameS;
        }

        // The result panel is prepared as a fail screen, and ChuyenMau switches it to the finish
        // screen. The best-score lines are filled from the stored values.
        ImageGO = GameObject.Find("ImageGO");
        TextGO = GameObject.Find("TextGO");
        EasyGO = GameObject.Find("EasyGO");
        HardGO = GameObject.Find("HardGO");
        ScoreGO = GameObject.Find("ScoreGO");
        Image iml = ImageGO.GetComponent<Image>();
        iml.sprite = RedS;
        Text t;
        t = TextGO.GetComponent<Text>();
        t.text = "FAIL!";
        t = EasyGO.GetComponent<Text>();
        t.text = "BEST EASY: " + PlayerPrefs.GetInt("HighScoreEasy").ToString();
        t = HardGO.GetComponent<Text>();
        t.text = "BEST HARD: " + PlayerPrefs.GetInt("HighScoreHard").ToString();
        t = ScoreGO.GetComponent<Text>();
        t.text = string.Empty;

        // The order of this array fixes which sound each index plays in PlayPiano and PlayFail.
        Au = GetComponents<AudioSource>();

        ///// 2
        int n = 6;
        // Each of the first three rows gets one black tile: Button6 in the tapping row, one of 9
        // to 12 in the middle row and one of 13 to 16 in the top row. Range excludes its upper
        // bound for ints, so Range(9, 13) yields 9 to 12. This matches Init forcing the first
        // three MotHai values to 1.
        GameObject gon = GameObject.Find("Button" + n.ToString());
        Image imn = gon.GetComponent<Image>();
        imn.sprite = BlackS;

        ////// 3
        int p = UnityEngine.Random.Range(9, 13);
        GameObject gop = GameObject.Find("Button" + p.ToString());
        Image imp = gop.GetComponent<Image>();
        imp.sprite = BlackS;

        ////// 4
        int q = UnityEngine.Random.Range(13, 17);
        GameObject goq = GameObject.Find("Button" + q.ToString());
        Image imq = goq.GetComponent<Image>();
        imq.sprite = BlackS;

        // The stored choice picks the song. Init must run before the first tap so that MotHai and
        // DoDaiBai are set.
        if (PlayerPrefs.GetInt("BaiChon") == 1) { BaiDuocChon = Bai1; }
        else if (PlayerPrefs.GetInt("BaiChon") == 2) { BaiDuocChon = Bai2; }
        else if (PlayerPrefs.GetInt("BaiChon") == 3) { BaiDuocChon = Bai3; }
        else if (PlayerPrefs.GetInt("BaiChon") == 4) { BaiDuocChon = Bai4; }
        else if (PlayerPrefs.GetInt("BaiChon") == 5) { BaiDuocChon = Bai5; }
        else if (PlayerPrefs.GetInt("BaiChon") == 6) { BaiDuocChon = Bai6; }
        else if (PlayerPrefs.GetInt("BaiChon") == 7) { BaiDuocChon = Bai7; }
        Init(BaiDuocChon);

        // Indices 61 to 64 hold the UI sounds, above the 0 to 60 range that PlayPiano uses.
        ClickS = Au[61];
        FinishS = Au[62];
        FailS = Au[63];
        HSS = Au[64];
    }

    /// <summary>
    /// Builds MotHai from entry lengths: a one-character entry needs one tap and any longer entry
    /// needs two, so "tus" and "BJ5" also count as 2. The first three are forced to 1 because Start
    /// has already drawn those rows with a single black tile each, whatever the song says. The song
    /// must therefore have at least three entries.
    /// </summary>
    private void Init(string[] bdc)
    {
        DoDaiBai = bdc.Length;
        MotHai = new int[DoDaiBai];
        for (int i = 0; i < DoDaiBai; i++)
        {
            if (bdc[i].Length == 1) MotHai[i] = 1; else MotHai[i] = 2;
        }
        MotHai[0] = 1; MotHai[1] = 1; MotHai[2] = 1;
    }

    /// <summary>
    /// Each song button stores its number, switches the song and rebuilds MotHai, then closes the
    /// song list. The rows Start has already drawn stay as they are.
    /// </summary>
    public void Button1CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 1); BaiDuocChon = Bai1; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button2CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 2); BaiDuocChon = Bai2; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button3CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 3); BaiDuocChon = Bai3; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button4CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 4); BaiDuocChon = Bai4; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button5CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 5); BaiDuocChon = Bai5; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button6CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 6); BaiDuocChon = Bai6; Init(BaiDuocChon); CanSong.enabled = false; }
    public void Button7CC() { ClickS.Play(); PlayerPrefs.SetInt("BaiChon", 7); BaiDuocChon = Bai7; Init(BaiDuocChon); CanSong.enabled = false; }

    /// <summary>
    /// While BienChay is still 0, any tap on a tapping-row button starts the clock and hides the
    /// guide before the tap is judged. tgs counts this tile plus the others already hit in the row.
    /// When tgs reaches the row's MotHai value the row is complete and the shift is scheduled;
    /// otherwise this was the first of two taps and the miss timer starts. Tapping a tile that is
    /// not black ends the game with a white and red blink.
    /// </summary>
    public void Button5Click()
    {
        if (BienChay == 0) { BatDau = true; CanGuide.enabled = false; BatDauDem = Time.time; }
        if (BatDau && !KetThuc)
        {
            gox = GameObject.Find("Button5");
            imx = gox.GetComponent<Image>();
            if (imx.sprite == BlackS)
            {
                imx.sprite = BlueS;
                Kt5 = true;
                int tgs = 1;
                if (Kt6) tgs++;
                if (Kt7) tgs++;
                if (Kt8) tgs++;
                // In a two-tile row the first tap gives tgs 1, which is not 2, so the row waits;
                // the second tap gives 2 and completes it.
                if (tgs == MotHai[BienChay])
                {
                    KTChuyenMau = true; TGChuyenMau = Time.time;
                    KTPhim1 = false;
                }
                else { KTPhim1 = true; TGPhim1 = Time.time; CS -= 0.2f; }
            }
            else
            {
                // Setting KetThuc freezes CS in Update and stops both the tap handlers and the
                // miss check from acting again.
                KetThuc = true; BDDemBlink = Time.time;
                MauBiBlink = WhiteS; ButtonBiBlink = "Button5"; PlayFail();
                FailS.Play();
                KTBlink = true;
            }
        }
    }

    /// <summary>
    /// Same judging as Button5Click, for Button6, counting the hits on 5, 7 and 8.
    /// </summary>
    public void Button6Click()
    {
        if (BienChay == 0) { BatDau = true; CanGuide.enabled = false; BatDauDem = Time.time; }
        if (BatDau && !KetThuc)
        {
            gox = GameObject.Find("Button6");
            imx = gox.GetComponent<Image>();
            if (imx.sprite == BlackS)
            {
                imx.sprite = BlueS;
                Kt6 = true;
                int tgs = 1;
                if (Kt5) tgs++;
                if (Kt7) tgs++;
                if (Kt8) tgs++;
                if (tgs == MotHai[BienChay])
                {
                    KTChuyenMau = true; TGChuyenMau = Time.time;
                    KTPhim1 = false;
                }
                else { KTPhim1 = true; TGPhim1 = Time.time; CS -= 0.2f; }
            }
            else
            {
                KetThuc = true; BDDemBlink = Time.time;
                MauBiBlink = WhiteS; ButtonBiBlink = "Button6"; PlayFail();
                FailS.Play();
                KTBlink = true;
            }
        }
    }

    /// <summary>
    /// Same judging as Button5Click, for Button7, counting the hits on 5, 6 and 8.
    /// </summary>
    public void Button7Click()
    {
        if (BienChay == 0) { BatDau = true; CanGuide.enabled = false; BatDauDem = Time.time; }
        if (BatDau && !KetThuc)
        {
            gox = GameObject.Find("Button7");
            imx = gox.GetComponent<Image>();
            if (imx.sprite == BlackS)
            {
                imx.sprite = BlueS;
                Kt7 = true;
                int tgs = 1;
                if (Kt6) tgs++;
                if (Kt5) tgs++;
                if (Kt8) tgs++;
                if (tgs == MotHai[BienChay])
                {
                    KTChuyenMau = true; TGChuyenMau = Time.time;
                    KTPhim1 = false;
                }
                else { KTPhim1 = true; TGPhim1 = Time.time; CS -= 0.2f; }
            }
            else
            {
                KetThuc = true; BDDemBlink = Time.time;
                MauBiBlink = WhiteS; ButtonBiBlink = "Button7"; KTBlink = true; PlayFail();
                FailS.Play();
            }
        }
    }

    /// <summary>
    /// Same judging as Button5Click, for Button8, counting the hits on 5, 6 and 7.
    /// </summary>
    public void Button8Click()
    {
        if (BienChay == 0) { BatDau = true; CanGuide.enabled = false; BatDauDem = Time.time; }
        if (BatDau && !KetThuc)
        {
            gox = GameObject.Find("Button8");
            imx = gox.GetComponent<Image>();
            if (imx.sprite == BlackS)
            {
                imx.sprite = BlueS;
                Kt8 = true;
                int tgs = 1;
                if (Kt6) tgs++;
                if (Kt7) tgs++;
                if (Kt5) tgs++;
                if (tgs == MotHai[BienChay])
                {
                    KTChuyenMau = true; TGChuyenMau = Time.time;
                    KTPhim1 = false;
                }
                else { KTPhim1 = true; TGPhim1 = Time.time; CS -= 0.2f; }           
            }
            else
            {
                KetThuc = true; BDDemBlink = Time.time;
                MauBiBlink = WhiteS; ButtonBiBlink = "Button8"; KTBlink = true;
                KetThuc = true; PlayFail();
                FailS.Play();
            }
        }
    }
    
    /// <summary>
    /// Plays the completed row's notes, then moves every row one step down. Button i takes the
    /// sprite of button i+4 for i from 1 to 12, so row 9–12 enters the tapping row and the top row
    /// 13–16 is redrawn. After the increment, the tapping row shows entry BienChay, the middle row
    /// BienChay+1 and the top row BienChay+2, which is why the new top row reads MotHai[BienChay +
    /// 2].
    /// </summary>
    private void ChuyenMau()
    {
        // Every character goes to PlayPiano within the same frame, so a multi-character entry
        // sounds as a chord.
        for (int j = 0; j < BaiDuocChon[BienChay].Length; j++)
        {
            char c = BaiDuocChon[BienChay][j];
            PlayPiano(c);
        }

        // Clearing the hit flags lets the next row's taps count from zero.
        Kt5 = false; Kt6 = false; Kt7 = false; Kt8 = false;
        BienChay++;

        for (int i = 1; i <= 12; i++)
        {
            bti = GameObject.Find("Button" + i.ToString());
            imi = bti.GetComponent<Image>();
            btj = GameObject.Find("Button" + (i + 4).ToString());
            imj = btj.GetComponent<Image>();
            imi.sprite = imj.sprite;
        }

        // These branches walk the song off the grid. With DoDaiBai 100, BienChay 1 to 97 draws new
        // top rows. At 98 the top row is blanked, since entry 100 does not exist. At 99 the middle
        // row is blanked, and at 100 the tapping row is blanked and the song finishes.
        if (BienChay < DoDaiBai - 2)
        {
            if (MotHai[BienChay + 2] == 2)
            {
                // Two different tiles are picked from 13 to 16 by redrawing r until it differs
                // from q; the other two tiles are set white.
                int q = UnityEngine.Random.Range(13, 17);
                int r = q;
                while (q == r)
                {
                    r = UnityEngine.Random.Range(13, 17);
                }
                GameObject goq = GameObject.Find("Button" + r.ToString());
                GameObject gop = GameObject.Find("Button" + q.ToString());
                Image imr = goq.GetComponent<Image>();
                Image imq = gop.GetComponent<Image>();
                imq.sprite = BlackS;
                imr.sprite = BlackS;

                for (int i = 13; i < 17; i++)
                {
                    if ((i != r) && (i != q))
                    {
                        GameObject got = GameObject.Find("Button" + i.ToString());
                        Image imt = got.GetComponent<Image>();
                        imt.sprite = WhiteS;
                    }
                }
            }
            else
            {
                // A single-tile row: one random black tile among 13 to 16, with the other three
                // set white.
                int r = UnityEngine.Random.Range(13, 17);

                GameObject got = GameObject.Find("Button" + r.ToString());
                Image imt = got.GetComponent<Image>();
                imt.sprite = BlackS;

                for (int i = 13; i < 17; i++)
                {
                    if (i != r)
                    {
                        GameObject gos = GameObject.Find("Button" + i.ToString());
                        Image ims = gos.GetComponent<Image>();
                        ims.sprite = WhiteS;
                    }
                }
            }
        }
        else if (BienChay == DoDaiBai - 2)
        {
            GameObject gos = GameObject.Find("Button13"); Image ims = gos.GetComponent<Image>(); ims.sprite = TranS;
            gos = GameObject.Find("Button14"); ims = gos.GetComponent<Image>(); ims.sprite = TranS;
            gos = GameObject.Find("Button15"); ims = gos.GetComponent<Image>(); ims.sprite = TranS;
            gos = GameObject.Find("Button16"); ims = gos.GetComponent<Image>(); ims.sprite = TranS;
        }
        else if (BienChay == DoDaiBai - 1)
        {
            GameObject goh = GameObject.Find("Button9"); Image imh = goh.GetComponent<Image>(); imh.sprite = TranS;
            goh = GameObject.Find("Button10"); imh = goh.GetComponent<Image>(); imh.sprite = TranS;
            goh = GameObject.Find("Button11"); imh = goh.GetComponent<Image>(); imh.sprite = TranS;
            goh = GameObject.Find("Button12"); imh = goh.GetComponent<Image>(); imh.sprite = TranS;
        }
        else if (BienChay == DoDaiBai)
        {
            GameObject god = GameObject.Find("Button5"); Image imd = god.GetComponent<Image>(); imd.sprite = TranS;
            god = GameObject.Find("Button6"); imd = god.GetComponent<Image>(); imd.sprite = TranS;
            god = GameObject.Find("Button7"); imd = god.GetComponent<Image>(); imd.sprite = TranS;
            god = GameObject.Find("Button8"); imd = god.GetComponent<Image>(); imd.sprite = TranS;

            // A finish stores CrScore as the best for the current mode only if it is lower than
            // the stored value, playing the best-score sound; otherwise it plays the finish sound.
            // CrScore here holds the value set at the end of the previous Update, because Update
            // calls this method before copying CS.
            KetThuc = true; BDDemBlink = Time.time;
            if (IsEasy)
            {
                if (PlayerPrefs.GetInt("HighScoreEasy") > CrScore) { PlayerPrefs.SetInt("HighScoreEasy", CrScore); HSS.Play(); } else FinishS.Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("HighScoreHard") > CrScore) { PlayerPrefs.SetInt("HighScoreHard", CrScore); HSS.Play(); } else FinishS.Play();
            }
            // Turns the result panel from fail to finish and shows the final score alongside both
            // best scores.
            imi = ImageGO.GetComponent<Image>(); imi.sprite = GreenS;
            Text t;
            t = TextGO.GetComponent<Text>(); t.text = "FINISH!";
            t = EasyGO.GetComponent<Text>(); t.text = "BEST EASY: " + PlayerPrefs.GetInt("HighScoreEasy").ToString();
            t = HardGO.GetComponent<Text>(); t.text = "BEST HARD: " + PlayerPrefs.GetInt("HighScoreHard").ToString();
            t = ScoreGO.GetComponent<Text>(); t.text = CrScore.ToString();
        }
    }

    /// <summary>
    /// Shows progress as a whole percentage of entries cleared, using integer division. For
    /// example, BienChay 37 of DoDaiBai 150 gives 3700 / 150 = 24, shown as "24%". It then plays
    /// three fixed sources from the note range.
    /// </summary>
    private void PlayFail()
    {
        Text t = ScoreGO.GetComponent<Text>();
        t.text = (100 * BienChay / DoDaiBai).ToString() + "%";
        Au[10].Play(); Au[30].Play(); Au[20].Play();
    }

    /// <summary>
    /// Switches every tenth of a second. At Time.time 3.25 the product truncates to 32, which is
    /// even, so Colo is shown; at 3.31 it gives 33, which is odd, so RedS is shown.
    /// </summary>
    private void BlinkB(string BtBl, Sprite Colo)
    {
        bti = GameObject.Find(BtBl);
        imi = bti.GetComponent<Image>();
        if ((int)(Time.time * 10.0f) % 2 == 1) imi.sprite = RedS; else imi.sprite = Colo;
    }

    /// <summary>
    /// Order within a frame matters. The score is recomputed first, then a scheduled shift runs,
    /// then the blink and result canvas are handled and the miss check runs; only after all of that
    /// is CrScore copied from CS.
    /// </summary>
    void Update()
    {
        // Escape toggles the quit canvas and pauses by setting timeScale to 0. Time.time stops
        // advancing while paused, so every timer based on it pauses too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickS.Play();
            if (!CanQuit.enabled) { CanQuit.enabled = true; Time.timeScale = 0; } else { CanQuit.enabled = false; Time.timeScale = 1; }
        }
        if (BatDau && !KetThuc)
        {
            TongTG = Time.time - BatDauDem;
            // Gives time per entry in milliseconds, scaled down for longer songs. Example: with
            // TongTG 60 s, DoDaiBai 200 and DoDaiMin 150, 60 / 200 × 1000 = 300. The divisor is 1
            // + 0.1 × 200 / 150 ≈ 1.133, so CS ≈ 264.7 and CrScore is 264. The shortest song
            // always gets a divisor of exactly 1.1.
            CS = ((TongTG / DoDaiBai) * 1000) / (1 + 0.1f * DoDaiBai / DoDaiMin);
        }
        // A completed row shifts on the first frame more than 0.05 seconds after its last tap. The
        // flag is cleared after the call, so the shift runs once.
        if (KTChuyenMau && (Time.time - TGChuyenMau > 0.05f)) { ChuyenMau(); KTChuyenMau = false; }
        if (KTBlink)
        {
            BlinkB(ButtonBiBlink, MauBiBlink);
            // After a fail the blink keeps running, and the result canvas replaces the play
            // canvases once a second has passed since the fail.
            if (Time.time - BDDemBlink > 1f) { CanGO.enabled = true; CanPlay.enabled = false; CanNen.enabled = false; CanChe.enabled = false; }
        }
        // A finish sets KetThuc without a blink, so only this line shows the result canvas, one
        // second after the finish.
        if (KetThuc && !KTBlink && Time.time - BDDemBlink > 1f) { CanGO.enabled = true; CanPlay.enabled = false; CanNen.enabled = false; CanChe.enabled = false; }
        // Once the two-tile window has passed, any black tile still in the tapping row 5-8 is
        // taken as a miss, unless a wrong tap has already ended the game. It is blinked against
        // black rather than white.
        if (KTPhim1 && !KetThuc && (Time.time - TGPhim1 > TGGiuaHaiPhim))
        {
            for (int i = 5; i < 9; i++)
            {
                gox = GameObject.Find("Button" + i.ToString());
                imx = gox.GetComponent<Image>();
                if (imx.sprite == BlackS)
                {
                    KTPhim1 = false;
                    ButtonBiBlink = "Button" + i.ToString();
                    MauBiBlink = BlackS;
                    BDDemBlink = Time.time;
                    KTBlink = true;
                    PlayFail();
                    KetThuc = true;
                    FailS.Play();
                }
            }
        }
        // The cast truncates toward zero. Once KetThuc is set CS stops changing, so CrScore stays
        // fixed.
        CrScore = (int)CS;
    }

    /// <summary>
    /// Maps each note character to one AudioSource index from 0 to 60. Letters, some of their
    /// upper-case forms, digits and some shifted digit symbols each have their own index, and a
    /// character with no case plays nothing.
    /// </summary>
    private void PlayPiano(char C)
    {
        switch (C)
        {
            case '1': Au[0].Play(); break;
            case '!': Au[1].Play(); break;
            case '2': Au[2].Play(); break;
            case '@': Au[3].Play(); break;
            case '3': Au[4].Play(); break;
            case '4': Au[5].Play(); break;
            case '$': Au[6].Play(); break;
            case '5': Au[7].Play(); break;
            case '%': Au[8].Play(); break;
            case '6': Au[9].Play(); break;
            case '^': Au[10].Play(); break;
            case '7': Au[11].Play(); break;

            case '8': Au[12].Play(); break;
            case '*': Au[13].Play(); break;
            case '9': Au[14].Play(); break;
            case '(': Au[15].Play(); break;
            case '0': Au[16].Play(); break;

            case 'q': Au[17].Play(); break;
            case 'Q': Au[18].Play(); break;
            case 'w': Au[19].Play(); break;
            case 'W': Au[20].Play(); break;
            case 'e': Au[21].Play(); break;
            case 'E': Au[22].Play(); break;
            case 'r': Au[23].Play(); break;
            case 't': Au[24].Play(); break;
            case 'T': Au[25].Play(); break;
            case 'y': Au[26].Play(); break;
            case 'Y': Au[27].Play(); break;
            case 'u': Au[28].Play(); break;

            case 'i': Au[29].Play(); break;
            case 'I': Au[30].Play(); break;
            case 'o': Au[31].Play(); break;
            case 'O': Au[32].Play(); break;
            case 'p': Au[33].Play(); break;
            case 'P': Au[34].Play(); break;
            case 'a': Au[35].Play(); break;
            case 's': Au[36].Play(); break;
            case 'S': Au[37].Play(); break;
            case 'd': Au[38].Play(); break;
            case 'D': Au[39].Play(); break;
            case 'f': Au[40].Play(); break;

            case 'g': Au[41].Play(); break;
            case 'G': Au[42].Play(); break;
            case 'h': Au[43].Play(); break;
            case 'H': Au[44].Play(); break;
            case 'j': Au[45].Play(); break;
            case 'J': Au[46].Play(); break;
            case 'k': Au[47].Play(); break;
            case 'l': Au[48].Play(); break;
            case 'L': Au[49].Play(); break;
            case 'z': Au[50].Play(); break;
            case 'Z': Au[51].Play(); break;
            case 'x': Au[52].Play(); break;

            case 'c': Au[53].Play(); break;
            case 'C': Au[54].Play(); break;
            case 'v': Au[55].Play(); break;
            case 'V': Au[56].Play(); break;
            case 'b': Au[57].Play(); break;
            case 'B': Au[58].Play(); break;
            case 'n': Au[59].Play(); break;
            case 'm': Au[60].Play(); break;
        }
    }

    /// <summary>
    /// Easy and Hard differ only in IsEasy, which chooses which best score a finish may update, and
    /// in whether CanChe is turned off or on.
    /// </summary>
    public void EasyClick() { ClickS.Play(); IsEasy = true; CanChe.enabled = false; CanStart.enabled = false; CanNen.enabled = true; CanPlay.enabled = true; CanGuide.enabled = true; }
    public void HardClick() { ClickS.Play(); IsEasy = false; CanStart.enabled = false; CanPlay.enabled = true; CanNen.enabled = true; CanChe.enabled = true; CanGuide.enabled = true; }

    /// <summary>
    /// Opens the song list; a song button closes it again.
    /// </summary>
    public void MoreSongClick() { ClickS.Play(); CanSong.enabled = true; }
    /// <summary>
    /// Undoes the pause set by Escape and hides the quit canvas.
    /// </summary>
    public void ResumeClick() { ClickS.Play(); Time.timeScale = 1; CanQuit.enabled = false; }
    public void MoreGameClick() { ClickS.Play(); Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio"); }
    /// <summary>
    /// Turns the Google Play Games flag on if it was off, then shows the leaderboards. If no
    /// sign-in has succeeded yet it signs in first, and if that sign-in fails nothing is shown.
    /// </summary>
    public void TopClick() {
        ClickS.Play();
        gox = GameObject.Find("ButtonPlayGame");
        imx = gox.GetComponent<Image>();
        if (PlayerPrefs.GetInt("PlayGame") == 0)
        {
            imx.sprite = PlayGameGachS; PlayerPrefs.SetInt("PlayGame", 1);
        }
        if (!DaLogin)
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                if (success) { DaLogin = true; ShowTop(); }
            });
        }
        else ShowTop();
        // Both stored best times are sent each time before the leaderboard is shown. Sign-in
        // answers when it completes, so a press that signs in sends them from its callback.
        void ShowTop()
        {
            Social.ReportScore(PlayerPrefs.GetInt("HighScoreEasy"), "LEADERBOARD_ID_EASY", (bool success) => { });
            Social.ReportScore(PlayerPrefs.GetInt("HighScoreHard"), "LEADERBOARD_ID_HARD", (bool success) => { });
            Social.ShowLeaderboardUI();
        }
    }    
    /// <summary>
    /// Toggles the stored flag and the button sprite. Turning the flag off only changes those two;
    /// turning it on also starts sign-in if no sign-in has succeeded yet.
    /// </summary>
    public void PlayGameClick() {
        ClickS.Play();
        gox = GameObject.Find("ButtonPlayGame");
        imx = gox.GetComponent<Image>();
        if (PlayerPrefs.GetInt("PlayGame") == 1)
        {
            imx.sprite = PlayGameS; PlayerPrefs.SetInt("PlayGame", 0);
        }
        else
        {
            imx.sprite = PlayGameGachS; PlayerPrefs.SetInt("PlayGame", 1);
            if (!DaLogin)
            {
                GooglePlayGames.PlayGamesPlatform.Activate();
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success) DaLogin = true;
                });
            }
        }
    }
    /// <summary>
    /// Closes the application after the click sound is started.
    /// </summary>
    public void HomeClick() { ClickS.Play();  Application.Quit(); }
    /// <summary>
    /// Restores timeScale in case the game was paused from the quit canvas, then loads the scene
    /// named Menu.
    /// </summary>
    public void RePlayClick() { ClickS.Play();  Time.timeScale = 1; SceneManager.LoadScene("Menu"); }

    /// <summary>
    /// subject and body make up the text passed to the share intent.
    /// </summary>
    private string subject = "Piano Go";
    private string body = "Get Piano Go On GooglePlay: market://details?id=com.example.pianogo or Apple Store: itms-apps://itunes.apple.com/app/APP_STORE_ID";
    /// <summary>
    /// Waits for the end of the frame, then builds an Android ACTION_SEND intent of type text/plain
    /// carrying subject and body. It wraps the intent in a chooser titled "Share Via" and starts it
    /// from Unity's current activity. Because it uses AndroidJavaClass, it works only on Android.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }
    /// <summary>
    /// Runs the share as a coroutine because ShareAndroidText yields before building the intent.
    /// </summary>
    public void ShareClick() {
        ClickS.Play();
        StartCoroutine(ShareAndroidText());
    }
    /// <summary>
    /// Opens the store page through a market link.
    /// </summary>
    public void RateClick() { ClickS.Play();  Application.OpenURL("market://details?id=com.example.pianogo"); }

}
