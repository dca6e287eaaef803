/*
 * Runs a word-puzzle scene made of two views: a season map of level buttons, and a board where
 * letters picked from a wheel of tiles spell the level's answer words. When a board opens, inBrd
 * has creatData parse one entry of the fasl strings into answer, then load restores the revealed
 * mask svAns from PlayerPrefs, then creatNewObject builds the wheel plus either plain answer rows
 * or a crossword grid. Guesses pass through UpdateTxt and checkValid, which reveal boxes, save
 * progress and call chkWn to unlock the next level or season and pay coins. The shared fields
 * state, hlpNm, coins, fsl and lvl decide which inputs act, and Start runs load0 and inMp before
 * any board opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using Random = UnityEngine.Random;

public class GameManagerScript : MonoBehaviour {
 
    /// <summary>
    /// Scene load started by LoadingSceneRealProgress; its activation is held back until loading is
    /// ready and the door delay has passed.
    /// </summary>
    AsyncOperation sceneAO;
    /// <summary>
    /// Unity reports at most 0.9 progress while allowSceneActivation is false, so reaching this
    /// value means the next scene is loaded and only waits to be activated.
    /// </summary>
    const float LOAD_READY_PERCENTAGE = 0.9f;
	 /// <summary>
	 /// Minimum milliseconds between starting a scene load and activating it. It is compared
	 /// against DateTime ticks divided by 10000, since one tick is 100 ns. With 1000, a scene that
	 /// is ready after 300 ms still waits until 1000 ms have passed.
	 /// </summary>
	 private int doorDely = 1000;

    /// <summary>
    /// fspeedX and fspeedY are the flag's velocity per fixed step, set from an angle in
    /// creatObjectBtLv or moveTest. lineSpeed is the vertical speed of the map holders during a
    /// season arrival scroll, and creatObjectBtLv sets it to -1.5 units per second.
    /// </summary>
    float fspeedX, fspeedY, lineSpeed;    
    //states qrying char wind have anim.1=shop,10=hlp(orny in hlper window)
    int state;
    /// <summary>
    /// load0 replaces coins before any use. The coin label always shows coins - 10, and a second
    /// plain key stores that same shown figure. sound is 0 for on and 1 for off. adCnt counts exits
    /// from the map to the menu and is kept in PlayerPrefs. The state field above takes these
    /// values: 0 for free play, 1 in the shop or after a win, 2 while a video dialog is open, 7
    /// while the reward dialog waits, 10 during a tutorial or exit dialog, 20 during a season
    /// scroll, and 444 while leaving.
    /// </summary>
    private int coins=110,coinsFk,sound,adCnt;                                      
    public Button Lvbtn;
    /// <summary>
    /// Prefab cloned once per level button by creatObjectBtLv and creatbeforObjLv. It needs child 0
    /// holding a TextMesh and child 1 holding a SpriteRenderer.
    /// </summary>
    public GameObject LvbtnObj;
    /// <summary>
    /// Shows the letters picked so far; UpdateTxt fills it and ClearTxt empties it.
    /// </summary>
    [SerializeField]private Text wrdText;
    /// <summary>
    /// Counter label for extra words, showing mkh/mkhLim. It is looked up in inBrd, so getCrtMkh
    /// and mkhValid expect a board to have been opened first.
    /// </summary>
    private TextMesh Mkh;
    /// <summary>
    /// isInMap is true from inMp until inBrd, and it decides what Escape and back do. ExDlog is
    /// true while Setting has the settings panel dropped down.
    /// </summary>
    private bool isInMap,ExDlog;
    //all using string answers
    string[] answer, svAns;
    /// <summary>
    /// True when the current level is a crossword. inBrd picks it from numLvs and lvl, and
    /// creatData, creatNewObject, checkValid and hlpOne branch on it.
    /// </summary>
    bool crss = false;
    //solved ans for generate board after app closed
    int ansredNum = 0;
    /// <summary>
    /// Index in ans of a shared crossword box met while revealing the last solved word. checkValid
    /// uses it to pick the letter written into linked boxes.
    /// </summary>
    int indexMoshtrk;
    /// <summary>
    /// Letters on the wheel, one tile per character: the first answer's distinct letters plus
    /// tekrari. Every other answer must therefore be spelled from these letters.
    /// </summary>
    public string shuflekalame;
    /// <summary>
    /// tekrari holds one letter that occurs twice inside some answer; it is appended so the wheel
    /// offers that letter twice. typing is the current guess. addHrf is the challenge letter taken
    /// after '+', and is empty when there is none. Each fasl string lists a season's levels as:
    /// level number, words joined by '،', '+', an optional letter, then the level number again.
    /// With placeholders, "0AB،A+0 1CD،C+D1" holds two levels, the second with challenge letter D.
    /// </summary>
    string tekrari, 
        typing, 
        addHrf,
        fasl1 = "0شغل،شل+0 1پیر،پر+1 2صلح،حل+ح2 3باد،ادب+3 4کاخ،خاک+4",      
        fasl2 = "0ورق،رو،قو+0 1برگ،گبر،رگ+1 2خرس،سرخ،خر،سر،رخ،رس+ر2 3میخ،خم،یخ+3 4مکر،کمر،رک+4",
        fasl3 = "0چکمه،مکه+0 1کثیف،کیف+1 2سرعت،ترس+2 3پلیس،پیل،سیل+3 4جهان،اهن+4 5برنج،رنج،برج،جبر+5 6مرکب،برم،بکر+ب6 7قاتل،تقلا+7 8عینک،نیک،کین+8 9تمشک،مشت،شکم،مشک+9",
        fasl4 = "0پلنگ،لگن،لنگ+0 1نشاط،شان،شنا+1 2سواد،سودا،سود،داس+2 3ماست،تماس،اسم،تاس،مست+3 4بلوط،لبو،طول+4 5ترمز،رمز،متر+5 6خفاش،شاخ،شفا،فاش+6 7اختر،خار،رخت،تار+7 8متکا،ماکت،مات،کام،کما+8 9جنگل،جنگ،گنج،لجن،لنج+ج9 10غزال،زغال،غاز،زاغ+10  11همسر،سرمه،رسم،رمه،سهم،مهر+11 12پرده،پدر،پره،هدر،رده+12 13خروس،خسرو،رسوخ،سرو+13 14صورت،صوت،تصور،تور+14",
        fasl5 = "0البوم،بالا،بوم،بلا+0 1معجزه،جمعه،جمع،عجز،مزه،عمه+1 2جانور،نوار،جارو،روان،وان،جان،نور+2 3تابلو،تاول،وال،تاب،ولت+3 4اسیاب،اسیب،اسیا،ابی،اسب،سیب+4 5مانتو،تومان،توان،وانت،تمنا،امت،ناو+5 6لطیف،لطف،طیف،طفل+6 7باغچه،چاه،باغ،بچه+7 8جریان،انجیر،جاری،نجار،ناجی،ارنج،رایج+8 9فقیر،رفیق،فرق،قیف+9 10سلطان،اطلس،سالن،طلا،سطل،طاس،نسل+10  11گودال،الگو،گود،گول،گاو،گلو،لگد+11 12تجارت،تاجر،جرات،اجرت،تاج،اجر+12 13پارچه،پارچ،چاره،پاچه+چ13 14نوازش،زانو،وزش،ناز،شنا+14  15پرواز،ارزو،پارو،پور،زور،روز+15  16یخچال،خالی،خیال،چای،خال،ایل+16  17خرداد،رخداد،خرد،داد،خدا،درد+17  18تبخیر،تخریب،خبر،تبر،بخت،رخت،خیر+18  19چنگال،چنگ،انگل،چال+19",
        fasl6 = "0خوشکل،کلوخ،کشو،شکل+0 1شیراز،شیار،ارزش،شیر،ریش+1 2اسکلت،کسالت،ساکت،کلاس،اتل،کال،لاک+2 3پاشنه،شانه،پناه،شاه،پشه،پهن+3 4زیتون،زینت،ونیز،یوز،نیت،تیز،وزن+4 5چالاک،کلاچ،کالا،کچل،چاک+5 6عقرب،عرق،برق،عقب+6 7شماره،ارشه،ماشه،اهرم،مار،شما،شرم+7 8روحیه،حوری،ریه،روح،وحی+8 9کارون،راکون،کنار،نوکر،نکو،نوک+9 10کوتاه،کاهو،اهو،کوه،هوا+10  11جلاد،جدال،جلد،اجل،جدا،جلا،جدل+11 12بستنی،بیست،تنیس،نسبت،سنت،بست،نسب+12 13عطارد،عطار،عطر،رعد،عطا،عار،دعا+ع13 14عشایر،شعار،شاعر،عرش،ارش،رای+14  15تفاوت،وفات،فتوا،فوت،افت،تفت،توت+15  16اسلحه،ساحل،حال،سال+16  17بازار،ابزار،ابراز،ازار،بارز،زار،راز،باز+17  18قبیله،قبله،قلیه،لیقه،لبه،قلب،لقب+18  19ییلاق،قالی،لایق،یال+19",
        fasl7 = "0لوبیا،ویلا،الو،بیل+0 1شکلات،تلاش،شال،کلت،اشک،الک،تشک+1 2طالبی،طالب،باطل،طبل،طلب+2 3تهران،ترانه،تنها،نهار،هنر،رهن،نهر+3 4مسواک،واکس،ماسک،سکو،ساک+4 5نیمرو،نیرو،مینو،منور،نمور،نمو،نرم+5 6هرگز،گره،گرز،رگه+6 7گیلان،یگان،لیگ،نیل+7 8تاریک،کتیرا،کارت،کتری،راکت،یکتا،کار+8 9نقاله،ناقل،ناله،لانه،نهال،نقل+9 10کابوس،کوبا،کاسب،بوکس،سبو،کسب،سبک+10  11نگاه،گناه،اهنگ،هاگ،هنگ،انگ+11 12ازمون،نماز،زمان،وام،نما+12 13پرویز،پیروز،پریز،زیپ،پرز+پ13 14علاقه،عاقل،قلعه،عقل،قله،قلع،اهل+14  15شخصیت،تشخیص،شخص،شصت،شیخ+15  16فرمان،رمان،فرم،فنر،ناف،فنا،نفر+16  17باروت،ربات،ابرو،باور،ترب،تبر،اتو،وبا+17  18یاقوت،تقوا،قوت،قوا،وقت،قوی+18  19سیگار،گاری،ارگ،ریگ+19",
        fasl8 = "0اواره،اهورا،اوا،راه،رها،اره+0 1سینما،سیمان،یاسمن،نسیم،میان،مینا،مسن،سیم+1 2زندگی،زنگ،زین،دین،دیگ،یزد+2 3جوراب،جواب،رواج،واجب،باج،وجب+3 4زباله،زابل،ابله،بها،زبل،ازل،زال+4 5طوفان،طواف،نوا،وطن+5 6قلاب،قالب،بقال،قابل،قبل+6 7خرگوش،خروش،گوش،خوش،گور،شوخ+7 8دیوار،رادیو،دارو،داور،اردو،یاور،رویا،راوی+8 9تمساح،مساحت،حاتم،حتما،سمت،مسح+9 10شلوار،لواش،شورا،واشر،روال،شولا،اول،شور+10  11کفاش،شکاف،کاشف،فاش،کفش،شفا+11 12جراحت،راحت،جراح،حاجت،حراج،حجت+12 13بارکد،رکاب،کارد،اردک،کبد،کدر+ک13 14ابلیس،سیلاب،لباس،سبیل،سبا،یاس+14  15موتور،تومور،تورم،مترو،مروت،ترم+15  16پوشاک،کاوش،شوکا،کوشا،پاک،کاش+16  17ترجمه،هجرت،مهتر،ترمه،هجر،جهت،جرم،همت+17  18بشقاب،شباب،قاب،بقا،قبا+18  19خرطوم،مخروط،خطر،ورم،مور+19",
        fasl9 = "0کرمان،کمان،مکان،رکن،ارم،امن،کرم،نمک+0 1اهرام،ماهر،ارام،امار،مهار،ماه،هما+1 2بدرقه،برده،قبر،قهر+2 3حلزون،نزول،حزن،لوح،لحن،لنز،زحل،نوح+3 4عروسک،عروس،رکوع،سور،کور،عکس،وسع+4 5ریحان،حیران،حیا،ریا،حنا،یار+5 6چاقو،قاچ،قوچ،چاق+6 7تاریخ،خیرات،تاخیر،خیار،اخرت،اخیر،خیر،اخر+7 8جوانه،هاون،جوان،نجوا،نوه+8 9مرداب،مربا،مادر،مدار،مبدا،مرد،دار+9 10سنجاب،جناب،جناس،نساج،بنا،جنس،سنج+10  11دلمه،همدل،دهل،مدل،مهد+11 12ترازو،وزارت،تراز،وتر،ارز+12 13پاریس،پارس،پاس،پسر،سپر+پ13 14چرتکه،چتر،ترک،چرک،چکه،چرت،کره،تکه+14  15پیاله،پیله،پایه،لپه،ایه،پله+15  16ابرنگ،انبر،بانگ،گران،نگار،ابر،رنگ،ران+16  17فانوس،افسون،سونا،سنا،انس،فنس،نفس+17  18گونیا،گونی،واگن،یوگا،گویا،نای،یون،گوی+18  19اسفند،فساد،دفن،سند+19",
        fasl10 = "0شیپور،رویش،یورش،پیرو،پویش،پرش+0 1الماس،اسلام،امسال،سلام،سالم،املا،لمس،مال+1 2نمایش،ماشین،منشی،منشا،یشم،منش+2 3دایره،دهیار،دریا،دایه،هادی،ایده،دره،دیه+3 4مشهور،شوره،شوهر،رشوه،وهم،هرم،هوش+4 5همدان،دامنه،دهان،دانه،ماده،نامه،ادم+5 6پرچین،پنچر،پیچ،پنیر،چین+6 7جالیز،اجیل،جایز،لزج،لیز+7 8اورست،روستا،راست،سوار،رسوا،تراس،سوت،راس+8 9دوران،اروند،نادر،درون،اردن،وارد،درنا،اوند+9 10پوتین،تیوپ،پیت،تیپ،توپ،پتو+10  11کلمه،ملکه،ملک،لکه،کلم،کله+11 12شاپرک،شکار،پارک،شاکر،شکر،شرک،پکر+12 13تبلیغ،غیبت،بغل،تیغ،لغت+غ13 14خزانه،خازن،خانه،خزان،خزه،خان+14  15صندوق،قصد،صدق،نقص،قند،نقد+15  16ترکیب،کبریت،تبریک،تکبیر،کبیر،برکت،تکبر،تیک+16  17یرقان،قناری،قران،یراق،قرن،قیر+17  18خاموش،خام،خشم،شخم،موش،اخم،شوم+18  19ساطور،ارسطو،وسط،سطر،طوس+19",
        fasl11 = "0تربچه،بهتر،رتبه،بته،چرب،تره+0 1اکسیر،سیرک،اسکی،ساری،اسیر،کرسی،ارسی،سیر+1 2خشنود،نخود،خشن،خون،دوش،خود+2 3درمان،دامن،نادم،نماد،مدرن،دما،نمد،دام+3 4سکونت،ستون،سکوت،کسوت،کوسن،سکون+4 5فرزند،زرد،درز،فرد،فرز،زند،رند+5 6گیلاس،گیس،گسل،لیس+6 7مهتاب،تابه،تباه،ابهت،همتا،بهت،اتم،مته+7 8وراثت،ثروت،وارث،ارث،اثر+8 9شاگرد،گردش،شگرد،گشاد،شاد،گدا،گرد،رشد+9 10منقار،مقارن،قمار،رقم،رمق،قمر،مقر+10  11کرگدن،گردن،درنگ،کنگر،کندر،گند،کند،درک+11 12چکاوک،کوچک،کوچ،چاک،کوک+12 13تصادف،صدف،صفا،صاف،صفت،صدا+ص13 14غربال،غبار،بالغ،غالب،لاغر،غرب،اغل+14  15سرباز،بازرس،سراب،سرب،سبز،ساز،زبر+15  16روباه،بهار،هار،بور،بار،بره+16  17ترفند،دفتر،نفرت،تنفر،تندر،نفت،تند،ترد+17  18ادویه،هویدا،یهود،یاوه،یاد،هود+18  19نیرنگ،نگین،رینگ،ننگ+19",
        fasl12 = "0انگشتر،انگشت،نگارش،گرانش،ناشر،تراش،ارتش،تشت،ترش+0 1پهلوان،نهال،پهلو،پناه،پونه،پول،پلو+1 2شمعدان،دشنام،دشمن،معاش،مانع،عمان،معدن+2 3چیستان،استین،چیتا،تنیس،انیس،اتی،سنا،انس+3 4مقایسه،مقیاس،سماق،قیاس،ساقی،قیام،سایه،سهام+4 5سرزمین،زمین،نسیم،مسیر،زرین،مسری،سمن،میز،مرز+5 6انقراض،ارض،انقضا،قضا،قرض+6 7تپانچه،پانچ،تنها،چانه،پاچه،تپه،چاپ+7 8فیروزه،رفوزه،وزیر،فوری،ویفر،زیور،فریز،فیوز+8 9اتمسفر،مسافرت،سفارت،مسافت،مسافر،فارس،افسر،رستم،سفت+9 10جوشکار،جاروکش،شکار،روکش،کاوش،کشو،جوش،جوک+10  11کلافه،هلاک،کافه،کلاه،فلکه،کاهل،کفه،فلک+11 12پیشرفت،شیفت،ترشی،شریف،فرش،فیش،پرش،پرت+12 13عصبانی،عصیان،صنایع،عناب،عاصی،عصب،صعب،عیب+ع13 14بدهکار،کهربا،کباده،برکه،راکد،کاه،دکه،کبر+14  15خاکستر،استخر،خسارت،ساکت،سرخک،کرخت،خارک،تخس،سخت+15  16زاهدان،اندازه،ازاده،زنده،دانا،زهد،هند+16  17مولانا،المان،ملوان،اموال،املا،امان،مونا،ناو،نام+17  18باجناق،جناق،جناب،اجاق،نقاب،جنب،باج+18  19سازگار،زاگرس،گراز،گاز،ساز+19",
        fasl13 = "0مهربان،برنامه،برهان،بهرام،مهران،بهمن،برنا،مبنا،بام+0 1ترسناک،تانکر،کنسرت،کارتن،سرنا،نارس،سکان،تکان،تانک+1 2جانشین،نشانی،جنین،نشان،جشن،نان،نشا+2 3فوتبال،تابلو،بلوف،بافت،فلوت،لاف،بوف،تلف+3 4خرمالو،مورخ،خرما،رمال،ولرم،لارو،ملخ،خال،خرم+4 5اتوبان،تابان،تناوب،توانا،نبات،ابان،بتون،بنا+5 6سفیداب،سفید،ادیب،فساد،دیس+6 7صبحانه،صحنه،صاحب،حصبه،صبح،حبه،حنا،نصب،صحن+7 8سوسمار،سمسار،سماور،سمور،راسو،رسوا،ارم+8 9زعفران،عرفان،عارف،ارزن،زارع،نزاع،رعنا،عرف،نفع+9 10شهردار،هشدار،شراره،شرر،شهد،رشد،هدر+10  11نیمکت،کمین،متین،منت،تیک،متن،نیم+11 12رودبار،دربار،برادر،بارور،باور،داور،دارو،درو،برد+12 13دریافت،فریاد،ردیف،فردا،دفتر+ف13 14ساقدوش،اقدس،قوس،شوق،سقا،قدس،سوق،ساق+14  15انضباط،طناب،باطن،نبض،ضبط،بطن+15  16یارانه،رایانه،ایران،ارایه،نهار،انار،رهن،نهر،هنر+16  17عنکبوت،تنبک،نوبت،تنوع،نکو،نوع،نوک+17  18پلیکان،پلکان،پیکان،پلاک،کلان،کانی،کیپ،پیک،پلک،پکن+18  19چابهار،چاره،ارابه،اچار،چهار+19",
        fasl14 = "0والدین،وانیل،لیوان،دیوان،لادن،ندا،یاد،اول+0 1اردبیل،ردیاب،بیدار،دلربا،ریال،دلار،دلبر،یلدا،اریب،دبی+1 2انصراف،انصاف،صراف،صفرا،صفر،صنف،نصف+2 3خرافات،افتخار،فراخ،افرا،فرخ،خفت،فخر،رخت+3 4سرگرمی،گرمسیر،سرگرم،گریم،مسگر،مگس،مرگ،گرم+4 5مستطیل،تسلیم،طلسم،مسلط،تسلی،سلیم،سطل+5 6نشاسته،تشنه،شانس،تاس،نشت+6 7قابلمه،مقابله،مقاله،ملاقه،قابله،لقمه،قلمه،قله،ملق+7 8اسکیمو،مساوی،مسواک،سیامک،مایوس،سویا،ماسک،سیما،مایو+8 9کشتزار،کشتار،زرشک،تشکر،ترکش،ارزش،زشت،رشک+9 10پیراهن،پنیر،پاره،پینه،پایه،پهن،پری،پیر+10  11علوفه،هلو،هول،فعل،علف،عفو،ولع+11 12ملاحظه،حامله،ظالم،حمله،لحظه،محال،محله،حال+12 13شرمسار،سرشار،شمس،شرم،شما،شام،ماش+ش13 14سرخابی،بخاری،خراب،خیار،اخیر،سراب،بخار،ساری+14  15لاستیک،اسکیت،اسکلت،تاکسی،کلیسا،کسالت،استیل،یکتا،کلت+15  16فراموش،مشاور،فروش،شوفر،فشار،فراش،مارش،فوم،فاش+16  17باقلوا،اقبال،باقلا،بالا،والا،القا،بقا،بوق،قبل+17  18گوسفند،سوگند،سوگ،سنگ،سند،دفن،نفس،گود+18  19طرفدار،طرد،فرد،فرار،طرف+19",
        fasl15 = "0زمستان،ماست،تماس،زمان،تمنا،سنا،سنت،ناز+0 1دماسنج،جامد،مسجد،سنجد،سمند،مسند،جسد،سمج،جسم،دنج+1 2نعلبکی،علنی،عینک،بلع،نعل،علی+2 3انگیزه،یگانه،گزینه،نگاه،گیاه،اهنگ،نیزه،زین،زنگ،هنگ+3 4موافقت،مافوق،توافق،توقف،موقت،قامت،موفق،مقوا،وقف،افق+4 5زردالو،دلاور،دلار،زالو،زوال،ازل،زرد+5 6جرثقیل،قیر،ثقل،ریل+6 7خورجین،خروج،نیرو،خنجر،جور،خون،خرج،نرخ،جوی،روی+7 8داروغه،غوره،دروغ،دوره،روده،دوغ،داغ،غده،غار+8 9سایبان،اسیاب،نایاب،اسیب،سینا،بینا،نسب،یاس+9 10مداخله،خادم،داخل،خدمه،دخمه،مدال،دخل،خدا،خام+10  11فرزانه،راهزن،زرافه،فرناز،رفاه،هزار،زار،راز+11 12بادکنک،دکان،بانک،اندک،باند،کبد،بدن،کند،بند،باک+12 13گاومیش،گویش،گوشی،میگو،گواش،گویا،گاو،گوش+گ13 14ریسمان،سمینار،سمیرا،سیمان،سینما،ساری،نسیم،اسیر،امر،مری+14  15چاپلوس،چپاول،چالوس،سوال،لوچ،پوچ،چلو،پاس+15  16شهریور،رشوه،شوره،شوهر،شیوه،شرور،هوش،شهر+16  17ازدواج،جواز،جادو،اواز،ازاد،زوج،اوج،زاج،وجد،اوا+17  18ولیعهد،ودیعه،وعده،عدل،ولع،عود،عده،دیو+18  19خوراک،اخور،خاور،کاور،خوک+19",
        fasl16 = "0معمولی،عمومی،معلوم،معلم،مملو،لیمو،میل،موم،عمل،علم+0 1انقلاب،اقبال،نقاب،نقال،بالن،ناب+1 2تجربه،هجرت،رتبه،بهتر،هجر،برج،جبر،جهت،رجب+2 3دستیار،تدریس،ریاست،دستار،سرایت،درایت،اسید،ستاد،رسید،درست+3 4مرغابی،بیمار،غایب،غریب،غبار،یغما،مغرب،باغ،غیب،غار+4 5گرسنگی،سرنگ،نرگس،سنگر،گرگ،گنگ+5 6کهکشان،شکاک،اشکنه،کنکاش+6 7ذوزنقه،وزنه،هنوز،قوز،ذوق،قوه،ذهن،وزن+7 8اندیشه،شاهین،اینده،ناهید،ادینه،شهید،دشنه،شیاد،شیدا،شاه+8 9قهرمان،منقار،نقاره،قران،قمار،نقره،قهر،قمه،قمر+9 10زنجیره،جزیره،زنجیر،زیره،زرین،جیره،جزر،زجر+10  11عصرانه،عصاره،عنصر،عرصه،رعنا،ناصر،عصر،عصا،صرع،عار+11 12خورشید،درویش،شوخی،خرید،خروش،خدیو،شوید،خوش،خوی،خرد+12 13تلافی،تالیف،ایفل،فلات،الفت،فیل،لیف+ف13 14ابریشم،مباشر،بیمار،شراب،بارش،شیب،برش،شرم،برم،بیم+14  15نارگیل،گلنار،گالری،گیلان،گریان،گاری،لنگر،ریل،ران+15  16تنومند،تمدن،مودت،مدون،مدت،نمد،موت+16  17سالمند،نادم،سالم،سلام،دامن،امل،ملس،لمس،مال+17  18فالوده،الوده،فولاد،اهل،وال،هدف،هلو+18  19بوستان،بوس،ستوان،ابستن،ابنوس+19",
        fasl17 = "0خراسان،خرناس،خسران،راسخ،سرنخ،اسان،سرنا،نرخ،سخن،سنخ+0 1هندبال،دنباله،دهان،باله،بالن،هلند،هندل،دنبه،لابه،دبه+1 2اصطلاح،اصلاح،حاصل،صالح،طحال،صلح+2 3شومینه،منشی،شیوه،شهین،شیون،یشم،منش،نیش،نمو،میش+3 4کلانتر،کنترل،لکنت،کلان،کنار،لاک،کلت،لنت+4 5مالیات،التیام،ایالت،ایلام،تمایل،ایما،املت،میل،ایل+5 6منجنیق،مین،جنین،قیم،جین+6 7سورتمه،سمور،سرمه،تورم،تسمه،توهم،ترمه،همسر،رستم،مترو+7 8فناوری،افرین،فوران،ویران،روان،نوار،فرنی،فوری،نفر+8 9علفزار،زارع،فاعل،فعل،عزا،عزل،فلز،زلف+9 10شهروند،وردنه،نوشهر،روشن،دشنه،درون،روند،رند،شهد،نور+10  11استکان،استان،تکان،کتان،تانک،ساکت،اسان،ساک،تاس+11 12تلسکوپ،کپسول،پوست،پولک،توکل،سلوک،توپ،پوک،پست،سوپ+12 13گروگان،گرگان،انگور،اونگ،گنگ،گرگ+گ13 14جمهوری،مهجور،جریمه،مهیج،موجه،جوهر،مجری،هجوم،میوه،موج+14  15نوشابه،شبانه،باهوش،شنبه،اشوب،شانه،انبه،ناو،نوش+15  16قرقاول،رواق،وقار،قول،ورق،قلق،قرق+16  17حساسیت،تاسیس،سیاست،سیاحت،حساس،سیاح،سست،حیا+17  18مطالعه،طالع،طعمه،عالم،معطل،لطمه،طمع،عطا+18  19فقدان،فندق،فاقد،قناد،افق،قفا+19",
        fasl18 = "0دیوانه،ادویه،اندوه،نواده،هویدا،دیوان،یهود،وادی،دایه،نوید+0 1فسنجان،اسفنج،فنجان،جفا،نفس،جان+1 2همشهری،همشیره،شهریه،همیشه،مهریه،شهره،مهره،شیهه،شیر+2 3مارپیچ،پارچ،پرچم،پریا،پیام،امیر،چرم،ماچ،پیچ،چای+3 4گرمابه،گمراه،بهرام،گرما،گربه،برگه،گام،گبه،گبر+4 5فردوسی،سفیر،ردیف،سرود،سفید،فرود،رسید،سفر،دیو+5 6دامغان،دماغ،ادغام،اغما،داغ،غنا،دمغ+6 7شومینه،منشی،شیوه،شهین،شیون،نمو،نیش،هوش+7 8کامیون،کیوان،کمان،کمین،مایو،میان،مین،نمک،کوی+8 9پرونده،وردنه،پرنده،پودر،پونه،پرده،دوره،پند،دور،درو+9 10نارنجی،جریان،جیران،انجیر،نجار،ارنج،ایرج،اجیر+10  11شامپو،شام،پشم،موش،شوم،وام،ماش+11 12زنگوله،گوزن،گونه،لوزه،گزنه،لنگه،گله،لنگ،گلو،لگن+12 13فرخنده،خنده،خرده،رخنه،خفه،فرخ،نرخ+خ13 14خودکار،خوراک،خاور،دکور،کادو،راکد،کادر،کدو،رود،کود+14  15رایگان،ارگان،یاران،نگار،رنگ،ارگ+15  16لاجورد،دلاور،جدول،لودر،جوار،جوال،رواج،جواد،اجر+16  17سپیدار،پاریس،اسپری،پادری،پردیس،سپید+17  18مناظره،نظاره،منظره،ناظم،ظاهر،نظام،ناظر،ظهر،نظم،نظر+18  19سلحشور،سروش،شرح،لوح،رسول،حور+19",
        fasl19 = "0فرایند،افرین،فریاد،فردین،دینار،فرید،فانی،فنی،دفن+0 1دمپایی،پیامد،امید،پیام،دایی،پماد،پیدا،مادی،دایم،دیم+1 2جادوگر،جادو،گردو،جارو،دارو،درو،گور،جور،گرو،گود+2 3سرنوشت،سنتور،ستون،تنور،روشن،سروش،شور،نوش+3 4فعالیت،عافیت،تلافی،تالیف،عیال،عالی،ایفل،افعی،علف،تلف+4 5کارمند،کرمان،درمان،دکان،کارد،اندک،مراد،رکن+5 6مبارک،مکار،رکاب،کبر،کما،مرکب+6 7راهنما،مناره،ارمان،مهران،امار،نمره،ارام،اهرم،ماهر+7 8نارنگی،گریان،نیرنگ،نگران،رینگ،رنگ،ران+8 9دلپذیر،پلید،دلیر،رذل،ریل،پیر،پری،پدر+9 10گنجینه،نگین،نهنگ،جنین،ننگ،گنج،گیج،جنگ+10  11ریاضی،راضی،یاری،رای،ریا،ارض+11 12اندازه،زاهدان،ازاده،زنده،دانا،زاهد،دهان،ناز،اهن+12 13اشتغال،اشغال،غلات،شغال،الاغ،اغل،شغل،لغت+غ13 14برجسته،تجربه،بهجت،هجرت،ستبر،بستر،رتبه،بهتر،بسته،جهت+14  15کاکتوس،واکس،سکوت،کوک،کتک،تاک،سوت+15  16شفتالو،فلوت،تاول،وفات،فتوا،الفت،فلات،فلش،فاش،لاف+16  17دریاچه،دایره،دریچه،چهار،چاره،چیره،چادر،ارده،هیچ+17  18فاضلاب،الفبا،بالا،فضا،فضل،فال+18  19خرمشهر،خمره،شخم،شهر،شرم،خشم+19",
        fasl20 = "0همسایه،سهمیه،سایه،سیاه،ماهی،ماسه،مهسا،مهیا،سمیه،سیما+0 1بازیگر،بیزار،گراز،بازی،زیبا،گاری،بزرگ،بارز،گبر+1 2معالجه،جامعه،علاج،عجله،مجال،مجله،جعل،جهل+2 3کمربند،کمند،نبرد،بندر،مدرک،کربن،منبر،کندر+3 4اعتماد،اعدام،معتاد،ادعا،عادت،عام،دعا،عمد،دام،مدت+4 5درخشان،خراش،دانش،ناشر،رانش،اردن،ارشد،خارش،درنا+5 6موبایل،البوم،بلوا،لیمو،ویلا،لوبیا+6 7نگهبان،بنگاه،بانگ،نهنگ،نهان،بنا،ننه،ننگ+7 8موسیقی،مقوی،قیسی،موسی،قوس،قسم،قوم،سمی،سیم+8 9فاکتور،کفتار،تکاور،کافور،کفتر،فکر،تور+9 10نمودار،دوران،اروند،درمان،مانور،منور،مورد،دوام،نادم،دام+10  11بهداشت،شباهت،شهادت،بهشت،تابه،دهات،شتاب،باده،دشت،دبش+11 12گهواره،گروه،گوهر،گواه،اوره،گره،گور،گاو،رگه،راه+12 13شالوده،الوده،شاهد،اهو،هال،هلو،دهل،هوا+ه13 14مزاحمت،ممتاز،مزاحم،مزاح،زحمت،حمام،حاتم،تمام،مات+14  15گلایه،اگهی،گیاه،لایه،اهلی،گله،هاگ،یال،ایه،لیگ+15  16ارومیه،هموار،میوه،مایو،هرم،ورم،وهم+16  17کاراته،هکتار،اکراه،ترکه،کارت،اراک،تکه،کته،کار+17  18مبارزه،مهراب،بازه،هرمز،همبر،مزار،رزم،بزه،بره+18  19واقعیت،یاقوت،توقع،عتیق،عایق+19",
        fasl21 = "0مشاوره،مشهور،شماره،هاشور،هموار،ماهور،شهرام،ماشه،شام+0 1دستمال،سلامت،سلام،ماست،ملات،تماس،مدال،دلتا،ملس،ادم+1 2یادگار،ایراد،گاری،گارد،دریا،ایدا،دیار،گرد،گدا+2 3خورشت،خروش،رخوت،شتر،خشت،رخت،شور،شوت،خوش+3 4عملیات،علامت،تعلیم،عالی،عیال،عالم،مایع،علم،علت،عمل+4 5پروانه،پهناور،پوران،پاره،پونه،پناه،پارو،پروا،پوره،نهار+5 6متروکه،موکت،تورم،کوره،مروت،ترمه+6 7دوچرخه،روده،خرده،چرخه،درو،خود،خرد،دره+7 8راننده،رنده،نرده،نهان،ارده،نان،رند+8 9طلبکار،کربلا،کابل،باطل،رباط،طالب،رابط،طبل،رطب+9 10خارپشت،پرخاش،ارتش،خراش،پخش،پخت،پرت،تپش،پشت+10  11بیچاره،بهیار،بهار،چهار،چاره،چربی،اریب،چیره،بچه،هیچ+11 12لطیفه،لطیف،لطف،طیف،فیل،طفل،لیف+12 13مستاجر،سماجت،جسارت،اجرت،سراج،جسم،تاج+ج13 14خمیازه،خیام،خیمه،هیزم،خامه،زخم،خزه،اخم،مزه+14  15فرسایش،سفارش،اسیر،فشار،شریف،شیر،ارش،ریا+15  16کنجکاو،جوان،نجوا،کوک،کنج،نوک،کاج،اوج+16  17اکسیژن،ساکن،سکان،اسکی،یکان،ژیان،یاس،ساک،نیک+17  18شاهکار،اشکار،شهرک،شکار،کاهش،شاکر،کاه،کره+18  19دوربین،درون،دبیر،بیرون،بندر،دین+19",
        fasl22 = "0کدبانو،نابود،کادو،کوبا،کبود،کندو،اندک،کودن،دوک+0 1فرانسه،رسانه،رفاه،هراس،سفره،سرفه،ناف،فنر+1 2خشکبار،خراب،بخار،خشاب،ابکش،رشک،خبر،خشک+2 3اقتصاد،صداقت،اتاق،صادق،تقاص،قاصد،قصد،دقت،صدا،اقا+3 4جزغاله،غزال،زغال،جاهل،جهاز،جزا،جلا،اجل،غله،غزل+4 5سرگیجه،گریه،گیره،جیره،ریسه،سیره،گیس،جگر،ریگ+5 6پژمرده،مژده،مرده،درهم،رژه+6 7عندلیب،بعید،بلند،عدل،بیل،بلع،بید،نعل،عیب،عید+7 8دلواپس،پولاد،سوال،پدال،پادو،سواد،پلو،پول،پاس+8 9اهریمن،مناره،میهن،نمره،منها،نهر،نما،امر+9 10خوشمزه،موزه،خوشه،خموش،مهوش،زخم،موز،موش،هوش+10  11پاستیل،استیل،لیست،پیست،پلیس،تایپ،سیال،تاپ،تپل،پست+11 12انصراف،انصاف،صراف،صفرا،صفر،صنف،نصف+12 13باتلاق،تالاب،تقلب،قاتل،تقلا،قتل+ت13 14مهتابی،اهمیت،بامیه،مهتاب،همتا،بیات،مهیب،مهیا+14  15افسرده،فرهاد،ادرس،افسر،فارس،فردا،ساده،سده+15  16پشیمان،ماشین،پیمان،نمایش،منشی،پیام،منشا،میش،نیا،پین+16  17خلاقیت،لیاقت،قالی،خالی،خیال،خالق،لایق،خلقت،خلق،تلخ+17  18شبیخون،خویش،شیون،شیب،نیش،خوب،خون،خوش،خشن+18  19کرگدن،کنگر،درنگ،گردن،رنگ،گند+19",
        fasl23 = "0مسابقه،سابقه،سماق،ماسه،سهام،ساقه،مهسا،ماه+0 1دارکوب،بارکد،ابرو،رکاب،دکور،کادو،راکد،کادر،کبود،کدو+1 2خاویار،اوار،خیار،خاور،اریا،یاور،رویا،خیر،اخر+2 3پاکیزه،پیاز،پایه،پاک،کاه،زیپ،پیک،کیپ،کپی+3 4سازمان،سامان،اسمان،اماس،نماز،زمان،اسان،امان،ساز،مسن+4 5مکانیک،کمین،کمان،کانی،مینا،امین،ایمن،میان،کیک،کمک+5 6ژولیده،ویژه،ژیله،یهود،هلو،دیه+6 7گلخانه،نهال،خاله،لنگه،خانه،نخل،گله،خال+7 8امتحان،امانت،محنت،حاتم،تمنا،امان،مات،متن+8 9جغرافی،جاری،ایرج،اجیر،رایج،فارغ،فراغ،جفا،جیغ،اجر+9 10مستقیم،تقسیم،مقیم،قسمت،قیمت،تیمم،قیم+10  11تریاق،ترقی،یراق،تایر،یار،تیر،قیر،تار+11 12اشتباه،شباهت،اشتها،بهشت،شتاب،تابش،هشت،شته،بته+12 13داوطلب،باطل،طالب،بلوط،طلا،طول،طبل،طلب+ط13 14نسکافه،کاسه،کافه،ساکن،اکنه،کناف،کفه،فکس،کنف+14  15بیگانه،بنگاه،اگهی،گیاه،بانگ،نگاه،گبه+15  16تبهکار،کهربا،هکتار،بهار،کارت،برکت،کتاب،برکه،راکت،تکبر+16  17گلدوزی،لوزی،زگیل،زیلو،لیگ،گول+17  18یورتمه،تیمور،تیره،مترو،تورم،میوه،هویت،مته،تهی،تیم+18  19طرفدار،طرد،فرار،فردا،فرد،طرف+19";
   
    /// <summary>
    /// Count of season strings used in creatData. Finishing the last season raises lastfsl to 23.
    /// That season's map then tags its buttons "lvlUpdate", and fslUp opens the store page instead
    /// of moving on.
    /// </summary>
    private int maxFsl = 23;
    
    /// <summary>
    /// mkh counts extra dictionary words and mkhLim is the target for a reward. Each claim in
    /// getCrtMkh adds 10 to the target while it is below 40, so targets run 5, 15, 25, 35, 45 and
    /// then stop. lastfsl and lastlvl mark the furthest unlocked level; fsl and lvl mark the level
    /// shown. beforlv is where the map flag last stood, fslbefor the last season whose arrival
    /// scroll played, numLvsbefr the previous season's level count, and hlpNm the tutorial step.
    /// </summary>
    int mkh, mkhLim = 5, numLvs, lastlvl, lvl, beforlv, fsl = 0, lastfsl = 0, fslbefor = 0,numLvsbefr, hlpNm;
    
    //answer wrds
    List<GameObject> ans = new List<GameObject>();
    //wrd btn
    List<GameObject> wrdbt = new List<GameObject>();
    //color32 var to all wrd btn
    Color32 turWrd = Color.green;
    //sounds
    private AudioSource audSource;
    /// <summary>
    /// Indexed directly from 0 to 14 across this class, so the list needs at least 15 clips; Start
    /// already plays index 14.
    /// </summary>
    public  List<AudioClip> allaudio;
    /// <summary>
    /// Level indices in the current season that get one of the two special button sprites instead
    /// of a number. They are set together with numLvs for each season size.
    /// </summary>
    private int chinsh1, chinsh2, chinsh3;
    /// <summary>
    /// Local y given to the next map holder. creatbeforObjLv sets it to 12.8 so the new season is
    /// built one map height above, and creatObjectBtLv resets it to 0 after use.
    /// </summary>
    private float offsetHolder;
    /// <summary>
    /// startFMve drives the flag flight in updatFlgMve; mohrPlayed makes the flight sound play once
    /// at the start of the flight.
    /// </summary>
    private bool startFMve,mohrPlayed;
    /// <summary>
    /// A season scroll needs both flags. holdrMve is set when the previous season's holder is
    /// built, and holdrMvePerm is set when HoldrMvePermission is called.
    /// </summary>
    private bool holdrMve,holdrMvePerm;
    /// <summary>
    /// Map flag, placed on a level button and moved by updatFlgMve; its particle system runs while
    /// the map is shown.
    /// </summary>
    public Transform FlgLv;
    public Sprite item1Sprite;
    public Sprite item2Sprite;
    /// <summary>
    /// Answer box sprites: AnsBoxH for challenge-letter levels and AnsBoxS for crossword boxes.
    /// </summary>
    public Sprite AnsBoxH, AnsBoxS; 
    /// <summary>
    /// Template cloned for the path line that joins the level buttons.
    /// </summary>
    public LineRenderer line;
    /// <summary>
    /// Path line of the current map, and, during a season scroll, the path line of the previous
    /// season.
    /// </summary>
    private LineRenderer NewBtLvLine,beforBtLvLine;
    /// <summary>
    /// Flag flight endpoints; the flight stops once the flag's y reaches endFlg.y.
    /// </summary>
    private Vector2 strtFlg, endFlg;
    /// <summary>
    /// PrefabCubeW is the wheel tile. PrefabAns is the answer box and must carry a WordScript, a
    /// SpriteRenderer and a TextMesh child. Ss is the shop panel, shown together with state 1.
    /// </summary>
    [SerializeField]
    GameObject PrefabCubeW, PrefabAns, Ss;
    /// <summary>
    /// Toast text found in Start; a message is shown by setting its text and firing RunScaleFade.
    /// </summary>
    GameObject txError;
    /// <summary>
    /// DialogCrt opens when mkh reaches mkhLim, and its child 0 button claims the reward. EndAd
    /// holds the win-screen banner. Reminder plays a periodic animation on the board.
    /// </summary>
    public GameObject DialogCrt, ExitDialog, EndAd, Reminder;
    /// <summary>
    /// Modal message panel; showDialog sets its text, and its child 1 is the close button.
    /// </summary>
    [SerializeField]
    GameObject Dialog;
    /// <summary>
    /// Dictionary store over "dicWord.db". It is recreated every time a board opens and is queried
    /// by mkhValid for extra words.
    /// </summary>
    private DataService db;
    /// <summary>
    /// Gm is the game input group, BrdGrp the board and Mp the map. In BrdGrp, child 1 is enabled
    /// with the hit effect, child 2's sprite colour marks the level type, and child 6 is the
    /// tutorial overlay.
    /// </summary>
    [SerializeField]
    GameObject Gm, BrdGrp, Mp;
    /// <summary>
    /// btnHolder parents the current season's buttons. FkbtnHolder parents the previous season's
    /// buttons, and only while an arrival scroll runs.
    /// </summary>
    private GameObject btnHolder,FkbtnHolder;

    /// <summary>
    /// Crossword layout, built from the answers in creatCrssAns.
    /// </summary>
    private CrossManager crsMng;

    /// <summary>
    /// Caps the frame rate at 60, loads coins and sound, syncs the audio source, shows the coin
    /// label and opens the map. load0 must come first, because the sound test and the label both
    /// read the values it restores.
    /// </summary>
    void Start()
     {
         Application.targetFrameRate = 60;
         audSource = GetComponent<AudioSource>();
         load0();
         if (sound == 1)
         {
             audSource.enabled = false;
         }
        
        PlaySoundVolume(allaudio[14], 0.4f);
         
        // The label always shows coins - 10, so with the default 100 coins a first run shows 90.
        GameObject.Find("datC").GetComponent<Text>().text = System.Collections.Fa.faConvert("" + (coins - 10));
        // A balance of 90000 or more is reset to 10 coins. Both keys are rewritten: the Base64
        // one, and the plain one holding the shown value 0.
        if (coins >= 90000)
        {
            coins = 10;
            PlayerPrefs.SetString("lxRvCl", encoood("10"));
            PlayerPrefs.SetInt("lxRvClFk", 0);
        }
        // Builds the map for the furthest unlocked season.
        inMp();
        FlgLv.gameObject.GetComponent<ParticleSystem>().Play();
        txError = GameObject.Find("TextError");
    }

     /// <summary>
     /// Returns to the map. It clears the board objects, reloads progress, shows the furthest
     /// unlocked season and builds its level buttons. Season sizes are 5 levels for seasons 0 and
     /// 1, 10 for season 2, 15 for season 3 and 20 for all later seasons. numLvsbefr gets the
     /// previous season's size, which the arrival scroll uses.
     /// </summary>
     public void inMp()
    {
        System.GC.Collect();
        // A holder left from an earlier map view is destroyed together with its line.
        // creatObjectBtLv only builds when btnHolder is null, so this makes it create fresh
        // buttons.
        if (btnHolder)
        {
            Destroy(btnHolder);
            Destroy(NewBtLvLine.gameObject);
            btnHolder = null;
        }
        // Back to free play, so Escape is handled again.
        state = 0;
        PlaySound(allaudio[10]);
        isInMap = true;
         Mp.SetActive(true);
        BrdGrp.SetActive(false);
        Gm.SetActive(false);
        // Answer boxes and wheel tiles of the last board are destroyed. Both lists are then set to
        // null, and inBrd creates new ones.
        for (int i = ans.Count - 1; i > -1; i--)
        {
            if (ans[i] == null)
            {
                ans.RemoveAt(i);
            }
            Destroy(ans[i]);
        }
        ans = null;
        for (int i = wrdbt.Count - 1; i > -1; i--)
        {
            if (wrdbt[i] == null)
            {
                wrdbt.RemoveAt(i);
            }
            Destroy(wrdbt[i]);
        }
        wrdbt = null;
        // Raises the settings panel if it was left dropped down.
        if (ExDlog)
        {
            GameObject.Find("BaseUi").transform.GetChild(1).gameObject.GetComponent<Animator>().SetTrigger("ExUp");
            ExDlog = false;
        }
        // Hides the three end-of-level effects started by chkWn and getCrtMkh.
        GameObject.Find("EndEff").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("EndEff").transform.GetChild(1).gameObject.SetActive(false);
        GameObject.Find("EndEff").transform.GetChild(2).gameObject.SetActive(false);
        // Reloads saved progress, then always opens the furthest unlocked season, whichever season
        // was browsed before.
        load1();
        fsl = lastfsl;
        GameObject.Find("LvlTxt").GetComponent<Text>().text = System.Collections.Fa.faConvert("فصل" + (fsl + 1));
        FlgLv.gameObject.GetComponent<ParticleSystem>().Play();
        numLvs = 0;
        // Example: fsl 3 gives 15 levels, special buttons at 4, 9 and 14, and 10 levels for the
        // season before it.
        if (fsl < 2)
        {
            numLvs = 5;
            if (fsl == 1)
            {
                numLvsbefr = 5;
            }
            chinsh1 = 1;
            chinsh2 = 2;
            chinsh3 = 4;
        }
        else if (fsl == 2)
        {
            numLvs = 10;
            numLvsbefr = 5;
            chinsh1 = 3;
            chinsh2 = 6;
            chinsh3 = 9;
        }else if (fsl == 3)
        {
            numLvs = 15;
            numLvsbefr = 10;
            chinsh1 = 4;
            chinsh2 = 9;
            chinsh3 = 14;
        }
        else if (fsl >= 4)
        {
            numLvs = 20;
            if (fsl == 4)
            {
                numLvsbefr = 15;
            }
            else
            {
                numLvsbefr = 20;
            }

            chinsh1 = 6;
            chinsh2 = 13;
            chinsh3 = 19;
        }
        creatObjectBtLv(numLvs);
    }

    /// <summary>
    /// Opens level setlvl of season fsl, and the order of steps matters. creatData needs lvl and
    /// fsl, and it fills answer, svAns and addHrf. load then overwrites svAns with saved progress.
    /// creatNewObject reads both of them to draw the letters already revealed.
    /// </summary>
    public void inBrd(int setlvl)
    {
        System.GC.Collect();
        PlaySound(allaudio[0]);
        PlaySound(allaudio[8]);
        isInMap = false;
        Mp.SetActive(false); BrdGrp.SetActive(true);
        BrdGrp.transform.GetChild(0).gameObject.SetActive(true);
        Gm.SetActive(true);
        // The previous season's path line from an arrival scroll is removed if it is still
        // present.
        if(beforBtLvLine!=null)
            Destroy(beforBtLvLine.gameObject);
        // Fresh lists, since inMp left them null.
        ans = new List<GameObject>();
        wrdbt = new List<GameObject>();

        lvl = setlvl;
        // Each season has two crossword levels: with 5 levels they are 1 and 4, with 10 levels 3
        // and 9, with 15 levels 4 and 14, and with 20 levels 6 and 19. For any other numLvs, crss
        // keeps its last value.
        if (numLvs == 5)
        {
            if (lvl == 1 || lvl == 4)
            {
                crss = true;
            }
            else
            {
                crss = false;
            }
        }else if (numLvs == 10)
        {
            if (lvl == 3 || lvl == 9)
            {
                crss = true;
            }
            else
            {
                crss = false;
            }
        }else if (numLvs == 15)
        {
            if (lvl == 4 || lvl == 14)
            {
                crss = true;
            }
            else
            {
                crss = false;
            }
        }else if (numLvs == 20)
        {
            if (lvl == 6 || lvl == 19)
            {
                crss = true;
            }
            else
            {
                crss = false;
            }
        }
        creatData(crss);
        load();
        creatNewObject(crss);
        // Re-enables the input that chkWn disabled after the previous win.
        Gm.GetComponent<CanvasGroup>().interactable = true;
        if (ExDlog)
        {
            GameObject.Find("BaseUi").transform.GetChild(1).gameObject.GetComponent<Animator>().SetTrigger("ExUp");
            ExDlog = false;
        }

       
        // The shown level number is lvlChanger(fsl) + lvl, so season 2, level 3 shows 11 + 3 = 14.
        GameObject.Find("LvlTxt").GetComponent<Text>().text =
            System.Collections.Fa.faConvert("مرحله " + "\n" + (lvlChanger(fsl)+ lvl));
        // The start banner names the level type. A crossword is checked first, then a challenge
        // letter when addHrf is not empty; otherwise only the number is shown.
        if (crss)
        {
            GameObject.Find("StrtTxtLV").GetComponent<TextMesh>().text =
                System.Collections.Fa.faConvert("مرحله" + (lvlChanger(fsl)+ lvl) + "\n)جدولی(");
        }
        else if (addHrf != "")
        {
            GameObject.Find("StrtTxtLV").GetComponent<TextMesh>().text =
                System.Collections.Fa.faConvert("مرحله" + (lvlChanger(fsl)+ lvl) + " " + "\n)چالش " + "\"" + addHrf + "( \"" );

        }
        else
        {
            GameObject.Find("StrtTxtLV").GetComponent<TextMesh>().text =
                System.Collections.Fa.faConvert("مرحله" + (lvlChanger(fsl)+ lvl));
        }
        FlgLv.gameObject.GetComponent<ParticleSystem>().Stop();
        Mkh = GameObject.Find("MkhTxt").GetComponent<TextMesh>();
        Mkh.text = System.Collections.Fa.faConvert(("" + mkh + "/" + mkhLim));
        // Bar width runs from 0 to 1.1. It is full when the target is met, and otherwise mkh * 1.1
        // / mkhLim, so 3 of 5 gives 0.66. The expression 2.2f - 1.1f equals 1.1.
        if (mkh >= mkhLim)
        {
            GameObject.Find("CrtBar").GetComponent<SpriteRenderer>().size = new Vector2(2.2f - 1.1f, 0.23f);
        }
        else
        {
            GameObject.Find("CrtBar").GetComponent<SpriteRenderer>().size = new Vector2(mkh * (1.1f / (mkhLim)),
                0.23f);
        }

        // A new DataService is made each time a board opens.
        db = new DataService("dicWord.db");
        // May open a tutorial step, which sets state 10 and blocks the canvas.
        HlpMngr();
    }

     /// <summary>
     /// Parses level lvl of season fsl. With placeholders, take "0AB،A+0 1CD،C+1 2EF،E+F2" and lvl
     /// 2. The first "2" is found and lvl / 10 + 1 = 1 character is skipped. The text is then cut
     /// at the next "2", leaving "EF،E+F". addHrf becomes "F", and "EF،E" splits into the answers
     /// EF and E. For lvl 12, two digits are skipped instead. The search takes the first match of
     /// the digits, so it relies on the levels being listed in ascending order.
     /// </summary>
     private void creatData(bool crss)
     {
         // The array briefly holds all season strings, indexed by fsl, and is then replaced by the
         // level's words.
         answer = new string[] { fasl1,fasl2, fasl3, fasl4,fasl5,fasl6,fasl7,fasl8,fasl9,fasl10,fasl11,
             fasl12,fasl13,fasl14,fasl15,fasl16,fasl17, fasl18,fasl19,fasl20,fasl21,fasl22,fasl23};
         addHrf = "";
         string temp = answer[fsl];
         temp = temp.Substring(temp.IndexOf("" + lvl) + lvl / 10 + 1);
         // in my mind: شغل،شل+0 1پیر،پر+1 2صلح،حل+ح2 3باد،ادب+3 4کاخ،خاک+4
         tekrari = "";
         temp = temp.Substring(0, temp.IndexOf("" + lvl));
         addHrf = (temp.Substring(temp.IndexOf("+") + 1));
         temp = temp.Substring(0, temp.IndexOf("+"));
         //in my mind: شغل،شل
         answer = null;
         answer = temp.Split('،');
         // svAns gets one '?' per letter of each answer. Appending to the null slots works because
         // string concatenation treats null as empty.
         svAns = new string[answer.Length];
         int sameCnt;
         // For every letter, a second match in the same word records that letter in tekrari. The
         // last repeated letter found wins, so only one extra wheel tile is added. Example:
         // answers ABA and CC leave tekrari as C; with no repeats it stays empty.
         for (int i = 0; i < answer.Length; i++)
         {
             for (int j = 0; j < answer[i].Length; j++)
             {
                 svAns[i] += "?";
                 sameCnt = 0;
                 for (int l = 0; l < answer[i].Length; l++)
                 {
                     if (answer[i][l] == answer[i][j])
                     {
                         sameCnt++;
                         if (sameCnt > 1)
                         {
                                tekrari = answer[i][l].ToString();
                             sameCnt = 0;
                         }
                     }
                 }
             }
         }
         // The very first level keeps its first answer unshuffled, so the tutorial can point at
         // tiles in a fixed order.
         if ((fsl == 0 && lvl == 0))
         {
             shuflekalame = answer[0];
         }
         else
         shuflekalame = shuffle(answer[0]);

         // Duplicates are dropped after shuffling, and tekrari is appended last. For example, ABA
         // shuffled to AAB becomes AB + A = ABA.
         shuflekalame = RemoveDuplicateChars(shuflekalame) + tekrari;
     }
     /// <summary>
     /// Keeps the first copy of each character, in order: "ABCA" gives "ABC", and an empty string
     /// gives an empty string.
     /// </summary>
     string RemoveDuplicateChars(string key)
     {
         string result = "";
         // Record each unique character in the string.
         foreach (char value in key)
         {
             Console.WriteLine("index: " + result.IndexOf(value));
             if (result.IndexOf(value) == -1)

                 result += value;
         }
         return result;
     }

     /// <summary>
     /// Plays a click, shows a toast and opens the game's store page in a browser, through the
     /// NativeShareScript on the FslUp object.
     /// </summary>
     public void CheckNewVersion()
     {
        PlaySound(allaudio[0]); 
         txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("مشاهده نسخه جدید...");
         txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
         GameObject.Find("FslUp").GetComponent<NativeShareScript>().OpenBrowser("https://cafebazaar.ir/app/ir.bririvan.Morshed/?l=fa");
     }
     /// <summary>
     /// Moves the map one season forward. Past the last season it opens the store page instead.
     /// Otherwise it only moves while fsl is below lastfsl, so trying a locked season gives a toast
     /// and an error sound. Only numLvs and the special indices change here; numLvsbefr keeps the
     /// value set in inMp.
     /// </summary>
     public void fslUp()
     {
         if (fsl >= maxFsl)
         {
             CheckNewVersion();
         }
        else if (fsl < lastfsl)
         {
             PlaySound(allaudio[0]);
             // The old holder and line are destroyed so creatObjectBtLv rebuilds them for the new
             // season.
             Destroy(btnHolder);
             btnHolder = null;
             Destroy(NewBtLvLine.gameObject);
             fsl += 1;
             GameObject.Find("LvlTxt").GetComponent<Text>().text = System.Collections.Fa.faConvert("فصل" + (fsl + 1));
             if (fsl < 2)
             {
                 numLvs = 5;
                 chinsh1 = 1;
                 chinsh2 = 2;
                 chinsh3 = 4;
             }
             else if (fsl == 2)
             {
                 numLvs = 10;
                 chinsh1 = 3;
                 chinsh2 = 6;
                 chinsh3 = 9;
             }
             else if (fsl == 3)
             {
                 numLvs = 15;
                 chinsh1 = 4;
                 chinsh2 = 9;
                 chinsh3 = 14;
             }
             else if (fsl >= 4)
             {
                 numLvs = 20;
                 chinsh1 = 6;
                 chinsh2 = 13;
                 chinsh3 = 19;
             }
             creatObjectBtLv(numLvs);
         }
         else
         {
             PlaySound(allaudio[11]);
             txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("ابتدا این فصل را تمام کنید");
             txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
         }
     }
     /// <summary>
     /// Moves the map one season back, stopping at season 0, and rebuilds the buttons with the same
     /// size table as inMp.
     /// </summary>
     public void fslDown()
     {
         if (fsl > 0)
         {
             PlaySound(allaudio[0]);
             Destroy(btnHolder);
             btnHolder = null;
             Destroy(NewBtLvLine.gameObject);
             fsl -= 1;
             GameObject.Find("LvlTxt").GetComponent<Text>().text = System.Collections.Fa.faConvert("فصل" + (fsl + 1));
             if (fsl < 2)
             {
                 numLvs = 5;
                 chinsh1 = 1;
                 chinsh2 = 2;
                 chinsh3 = 4;
             }
             else if (fsl == 2)
             {
                 numLvs = 10;
                 chinsh1 = 3;
                 chinsh2 = 6;
                 chinsh3 = 9;
             }
             else if (fsl == 3)
             {
                 numLvs = 15;
                 chinsh1 = 4;
                 chinsh2 = 9;
                 chinsh3 = 14;
             }else if (fsl >= 4)
             {
                 numLvs = 20;
                 chinsh1 = 6;
                 chinsh2 = 13;
                 chinsh3 = 19;
             }
             creatObjectBtLv(numLvs);
         }
     }


     /// <summary>
     /// Returns the number shown on a season's first level: the sum of the earlier season sizes
     /// plus 1. That gives 1, 6, 11, 21 and 36, then 36 + 20 for each later season, so season 5
     /// starts at 56 and season 6 at 76. A negative input gives 0.
     /// </summary>
     private int lvlChanger(int fsl)
     {
         if (fsl == 0)
         {
             return 1;
         }
         else
         {
             if (fsl == 1)
             {
                 return 6;
             }
             else
             {
                 if (fsl == 2)
                 {
                     return 11;
                 }
                 else
                 {
                     if (fsl == 3)
                     {
                         return 21;
                     }
                    else
                    {
                       if (fsl == 4)
                         {
                             return 36;
                         }else if (fsl >= 5)
                         {
                             return 36+ (20*(fsl-4));
                         }
                     }
                 }
             }
         }
         return 0;
     }

     /// <summary>
     /// Prints at most the first ten items; the counter stops the loop when it reaches 10.
     /// </summary>
     void ToConsole(IEnumerable<Person> people)
     {
         int i = 0;
         foreach (var p in people)
         {
             ToConsole(p.ToString());
             if (++i == 10) return;
         }
     }

     /// <summary>
     /// Appends the message on a new line of the TextDb label and also writes it to the Unity log.
     /// </summary>
     void ToConsole(string msg)
     {
         Text text = GameObject.Find("TextDb").GetComponent<Text>();
         text.text = text.text + Environment.NewLine + msg;
         Debug.Log(msg);
     }

     /// <summary>
     /// Escape acts only in state 0. On the map it sets state 444 so repeated presses are ignored
     /// while leaving, and it counts the exit in PlayerPrefs. Even counts go to the Amngr scene;
     /// odd counts go to the Menu scene behind the door animation. On a board, Escape opens the
     /// exit dialog and sets state 10.
     /// </summary>
     void Update() {
         if (Input.GetKeyDown(KeyCode.Escape) && state==0)
         {
             if (isInMap)
             {
                 state = 444;
                 PlayerPrefs.SetInt("GfGmp",1);
                adCnt = PlayerPrefs.GetInt("BAddCnnn");
                adCnt++;
                PlayerPrefs.SetInt("BAddCnnn", adCnt);
                if (adCnt % 2 == 0)
                {
                    SceneManager.LoadSceneAsync("Amngr");
                }
                else
                {
                    GameObject.Find("Canvas").transform.GetChild(6).gameObject.SetActive(true);
                    GameObject.Find("Canvas").transform.GetChild(6).gameObject.GetComponent<Animator>()
                        .SetTrigger("CloseDoor");
                    ChangeScene("Menu");
                }
            }
            else
             {
                 PlaySound(allaudio[0]);
                 ExitDialog.SetActive(true);
                 state = 10;
             }
         }
         // With the frame rate capped at 60, every 1500 frames is about 25 seconds on a board
         // between reminder animations.
         if (Time.frameCount % 1500 == 0 && !isInMap)
         {
             Reminder.GetComponent<Animator>().SetTrigger("RunRemind");
         }
     }
     /// <summary>
     /// Map movement runs on the fixed step so the distance moved per step stays steady.
     /// </summary>
     void FixedUpdate()
     {
         updatFlgMve();
     }
     /// <summary>
     /// Reshuffles the wheel, either in free play or at tutorial step 6. Unlike creatData, tekrari
     /// is shuffled in with the distinct letters, so the repeated letter can land on any tile.
     /// Tiles are reused by index. This works because the letter count matches the number of tiles
     /// made in creatNewObject.
     /// </summary>
     public void startRndMve()
     {
         if ((state == 10 && hlpNm == 6) || (state==0))
         {
             PlaySound(allaudio[7]);
                 shuflekalame = shuffle(RemoveDuplicateChars(answer[0]) + tekrari);
         
             GameObject.Find("WrcBk").GetComponent<Animator>().SetTrigger("Rotate");  
             for (int i = 0; i < wrdbt.Count; i++)
             {
                 wrdbt[i].GetComponent<Animator>().SetBool("CubeRot", true);
                 wrdbt[i].GetComponent<WordScript>().newWord(wrdbt.Count, i, shuflekalame.Substring(i, 1));
                 wrdbt[i].GetComponentInChildren<TextMesh>().text = shuflekalame.Substring(i, 1);
             }
            // Finishing the shuffle step closes the overlay, restores input and advances the
            // tutorial to step 7.
            if (state == 10 && hlpNm == 6)
            {
                BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
                state = 0;
                GameObject.Find("Canvas").GetComponent<CanvasGroup>().interactable = true;
                hlpNm++;
                PlayerPrefs.SetInt("GYOhpNm", hlpNm);
            }
        }
     }

     /// <summary>
     /// Draws characters at random without replacement until none are left, so the result is a
     /// permutation of the input. Random.Range with int bounds excludes the upper bound, and an
     /// empty input returns an empty string.
     /// </summary>
     public string shuffle(string input)
     {
         //Convert to a list for easier manipulation

         List<char> list = new List<char>();
         //Add the characters to list
         for (int i = 0; i < input.Length; i++)
         {
             //The current character
             char c = input.ToCharArray()[i];
             //Add the character to the list
             list.Add(c);
         }

         //We create a StringBuilder to hold the shuffled string.
         //Since we're only going to be adding a character at a time to the StringBuidler it's fine to be the same length as the input (even if the result is still an empty StringBuilder).
         StringBuilder sb = new StringBuilder(input.Length);

         while (list.Count != 0)
         {
             int randIndex = Random.Range(0, list.Count); //Get a random index in our list
             sb.Append(list[randIndex]); //Add the char at this index to our StringBuilder
             list.RemoveAt(randIndex); //Remove it from our list
         }
         return sb.ToString();
     }
    /// <summary>
    /// State accessors for other components, which read and set the same values listed with the
    /// field.
    /// </summary>
    public void setState(int state)
    {
        this.state = state;
    }
    public int getGameState()
    {
        return state;
    }
    public bool isInMapOrNot()
    {
        return isInMap;
    }
    /// <summary>
    /// Plays only when sound is 0.
    /// </summary>
    private void PlaySound(AudioClip soundClip)
    {
        if (sound==0)
        {
            audSource.PlayOneShot(soundClip);
        }
    }
    private void PlaySoundVolume(AudioClip soundClip, float volume)
    {
        if (sound == 0)
        {
            audSource.PlayOneShot(soundClip, volume);
        }
    }
    /// <summary>
    /// Toggles sound and saves the setting under "sound". Turning off plays the click before
    /// disabling the source. Turning on enables the source before the click, so the click is heard
    /// both ways.
    /// </summary>
    public void OffOn()
    {
       if (sound == 0)
            {
                PlaySound(allaudio[0]);
                sound = 1;
                GameObject.Find("OnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
                audSource.enabled = false;
            }
            else
            {
                audSource.enabled = true;
                sound = 0;
                GameObject.Find("OnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
                PlaySound(allaudio[0]);
            }
        PlayerPrefs.SetInt("sound", sound);
    }
    public void StartNewGame()
    {
       
        SceneManager.LoadScene("Scene1");
        
    }
    /// <summary>
    /// Drops or raises the panel passed in. On opening, it sets the sound icon from the current
    /// setting.
    /// </summary>
    public void Setting(GameObject dlog)
    {
        if (!ExDlog)
        {
            dlog.GetComponent<Animator>().SetTrigger("ExDown");
            ExDlog = true;
            if (sound == 1)
            {
                GameObject.Find("OnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
            }
            else
            {
                GameObject.Find("OnOff").GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
            }
            PlaySound(allaudio[9]);
        }
        else
        {
            dlog.GetComponent<Animator>().SetTrigger("ExUp");
            ExDlog = false;
            PlaySound(allaudio[9]);
        }
    }
    /// <summary>
    /// Takes the same exit path as Escape on the map, but without the state check or state 444. On
    /// a board, it returns to the map instead.
    /// </summary>
    public void back()
    {
        
        if (isInMap)
        {
            PlayerPrefs.SetInt("GfGmp", 1);
            adCnt = PlayerPrefs.GetInt("BAddCnnn");
            adCnt++;
            PlayerPrefs.SetInt("BAddCnnn", adCnt);
            if (adCnt % 2 == 0)
            {
                SceneManager.LoadSceneAsync("Amngr");
            }else    
            {
                GameObject.Find("Canvas").transform.GetChild(6).gameObject.SetActive(true);
                GameObject.Find("Canvas").transform.GetChild(6).gameObject.GetComponent<Animator>().SetTrigger("CloseDoor");
                ChangeScene("Menu");
            }
        }
        else
        {
            PlaySound(allaudio[0]);
            inMp();
        }
    }
    public void ChangeScene(string sceneName)
    {
       StartCoroutine(LoadingSceneRealProgress(sceneName)); 
    }
    /// <summary>
    /// Loads the scene in the background while holding its activation. Activation happens once
    /// progress reaches 0.9 and more than doorDely ms have passed since the call, checking once per
    /// frame. A scene ready after 300 ms therefore waits until just over 1000 ms, which gives the
    /// door animation time to play.
    /// </summary>
    IEnumerator LoadingSceneRealProgress(string sceneName) 
    {
        long strtLoad = System.DateTime.Now.Ticks / 10000;
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        // set state to wait for scene to be ready
        sceneAO.allowSceneActivation = false;
        while (!sceneAO.isDone)
        {
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                long differ = System.DateTime.Now.Ticks / 10000 - strtLoad;
                if (differ > doorDely)
                {
                    sceneAO.allowSceneActivation = true;
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// Opens the shop. state 1 is what hideDialog checks to re-enable the shop after a store
    /// dialog.
    /// </summary>
    public void enterShop()
    {
        PlaySound(allaudio[0]);
        PlaySound(allaudio[12]);
        state = 1;//is in shop
        Ss.SetActive(true);
    }
    /// <summary>
    /// Closes the shop and returns to free play.
    /// </summary>
    public void hideShop()
    {
        PlaySound(allaudio[0]);
        state = 0;
        Ss.SetActive(false);
    }
    /// <summary>
    /// Adds one picked letter to the guess and refreshes the label. checkValid compares the raw
    /// typing, not the label text.
    /// </summary>
    public void UpdateTxt(string str)
    {
        typing += str;
        wrdText.text = System.Collections.Fa.faConvert(typing) ;
        PlaySound(allaudio[9]);
    }

    
/// <summary>
/// Judges the current guess and then always clears it. A guess shorter than 2 letters only plays an
/// error sound. A guess matching an unrevealed answer reveals it and saves it, and in crosswords it
/// also fills the linked boxes of other words. A match that is already revealed only shows a toast.
/// Guesses of 3 or more letters that match no answer go to mkhValid for an extra-word check. chkWn
/// runs after every guess of 2 or more letters.
/// </summary>
public void checkValid()
    {
        bool isAnswer = false;
        if (typing.Length >= 2)
        {
            //compare
            for (int i = 0; i < answer.Length; i++)
            {
                if (typing == answer[i])
                {
                    if (svAns[i] != answer[i])
                    {
                        // Tutorial steps 1 and 2 advance here. Step 1 makes tile 1 pickable again
                        // and shows step 2; step 2 closes the overlay and returns to free play.
                        if (hlpNm == 1)
                        {
                            hlpNm++;
                            PlayerPrefs.SetInt("GYOhpNm", hlpNm);
                            wrdbt[1].tag = "word";
                            BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
                            HlpMngr();
                        }
                        else if (hlpNm == 2)
                        {
                            BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
                            state = 0;
                            GameObject.Find("Canvas").GetComponent<CanvasGroup>().interactable = true;
                            hlpNm++;
                            PlayerPrefs.SetInt("GYOhpNm", hlpNm);
                        }
                        
                        
                        // Progress is saved per word under "xRdAns" + fsl + "L" + lvl + i, so
                        // season 2, level 3, word 1 uses "xRdAns2L31".
                        svAns[i] = answer[i];
                        //save

                        PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + i, "" + svAns[i]);
                        //static wins
                        ansredNum++;
                        PlayerPrefs.SetInt("xWdAnsN" + fsl + "L" + lvl , ansredNum);
                        PlaySound(allaudio[1]);
                       
                        // Boxes sit in ans in answer order, so a word's first box index is the sum
                        // of the earlier word lengths. With lengths 3, 2, 4 and i = 2, that is 3 +
                        // 2 + 4 - 4 = 5.
                        int chek = 0;
                        for (int j = 0; j < i + 1; j++)
                        {
                            chek += answer[j].Length;
                        }
                        chek -= answer[i].Length;
                        indexMoshtrk = 0;
                        // typing equals answer[i] here, so this loop covers exactly the word's
                        // boxes. Each letter is revealed 0.2 s after the one before it.
                        for (int j = chek; j < typing.Length + chek; j++)
                        {
                            StartCoroutine(runDelayAnim(getWrdAns()[j], j, i, chek));
                            if (getWrdAns()[j].gameObject.GetComponent<WordScript>().isMoshtrk())
                            {
                                indexMoshtrk = j;
                            }
                        }
                        //return full crssword
                        if (crss)
                        {
                            // Boxes whose linked word is i are shared cells owned by another word
                            // h. They get the letter at the shared position, and letter ii of
                            // svAns[h] is filled in. If that completes word h, it counts as solved
                            // too, so one guess can raise ansredNum by more than one.
                            int h = 0, ii = 0;
                            for (int j = 0; j < getWrdAns().Count; j++)
                            {
                                if (getWrdAns()[j].gameObject.GetComponent<WordScript>().getConctedKlme() == i)
                                {
                                    getWrdAns()[j].GetComponentInChildren<TextMesh>().text =
                                        answer[i].Substring(indexMoshtrk-chek, 1);
                                    getWrdAns()[j].gameObject.GetComponent<Animator>().SetBool("RunAns", true);
                                getWrdAns()[j].GetComponent<SpriteRenderer>().color = turWrd;
                                    h = getWrdAns()[j].gameObject.GetComponent<WordScript>().getNumKlm();
                                    ii = getWrdAns()[j].gameObject.GetComponent<WordScript>().getNumWrd();
                                    StringBuilder itr = new StringBuilder(svAns[h]);
                                    
                                itr[ii] = answer[h].Substring(ii, 1)[0];
                                if (svAns[h] != answer[h] && itr.ToString() == answer[h])
                                {
                                    //static wins
                                    ansredNum++;
                                    PlayerPrefs.SetInt("xWdAnsN" + fsl + "L" + lvl, ansredNum);
                                }
                                svAns[h] = itr.ToString();
                                    PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + h, "" + svAns[h]);
                                }
                            }
                        }
                        // Shows a toast when the last word is found. Otherwise Random.Range(0, 4)
                        // gives a value from 0 to 3, and only 1 and 3 show a toast, so half of the
                        // finds show one.
                        if (ansredNum == answer.Length)
                        {
                            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("شگفت انگیزه!");
                            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
                        }
                        else
                        {
                            int rndstr = Random.Range(0, 4);
                            if (rndstr == 1)
                            {
                                txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("آفرین!");
                                txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
                            }
                            else
                            {
                                if (rndstr == 3)
                                {
                                    txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("عالی بود");
                                    txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
                                }
                            }
                        }
                        
                        // The hit effect is placed on box chek + 1, the second box of the found
                        // word.
                        BrdGrp.transform.GetChild(1).gameObject.SetActive(true);
                        GameObject.Find("Effect").GetComponent<ParticleSystem>().transform.position = getWrdAns()[chek + 1].transform.position;
                        GameObject.Find("Effect").GetComponent<ParticleSystem>().Play();
                    }
                    else
                    {
                        txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("این جواب رو پیدا کردی");
                        txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
                    }
                    isAnswer = true;
                }
            }
            if (!isAnswer)
            {
                // Two-letter non-answers get no dictionary check.
                if (typing.Length >= 3)
                {

                    //earn 1 mkh
                    StartCoroutine(mkhValid(isAnswer));
                }
            }
            chkWn();
        }
        else
        {
            PlaySound(allaudio[11]);
        }
        ClearTxt();
    }
    /// <summary>
    /// Claims the extra-word reward. It subtracts the target so extra words beyond it carry over,
    /// raises the target by 10 while it is below 40, adds 25 coins and restores input. Example: mkh
    /// 6 with target 5 leaves mkh 1, target 15, and a bar 1 * 1.1 / 15 ≈ 0.07 wide. The coin label
    /// changes 1.5 s later, together with the effect.
    /// </summary>
    public void getCrtMkh()
    {
        mkh -= mkhLim;
        if (mkhLim < 40)
        {
            mkhLim += 10;
        }
        PlayerPrefs.SetInt("GloMkh", mkh);
        PlayerPrefs.SetInt("UlyMkLim",mkhLim);
        Mkh.text = System.Collections.Fa.faConvert("" + mkh + "/" + mkhLim);
        coins += 25;
        PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
        PlayerPrefs.SetInt("lxRvClFk", coins-10);
        GameObject.Find("CrtBar").GetComponent<SpriteRenderer>().size = new Vector2(mkh * (1.1f / (mkhLim)),
               0.23f);
        StartCoroutine(runDelay(GameObject.Find("EndEff").transform.GetChild(2).gameObject, 1.5f, 5,true));
        Gm.transform.GetChild(0).GetComponent<CanvasGroup>().interactable = true;
        GameObject.Find("BaseUi").GetComponent<CanvasGroup>().interactable = true;
        DialogCrt.transform.GetChild(0).GetComponent<Button>().interactable = false;
        state = 0;
    }
     /// <summary>
     /// Checks a non-answer guess against the dictionary store. A result of 2 means a new extra
     /// word and 1 means one already found; anything else is unknown and only plays the error
     /// sound. When the result is not 2, the store is queried a second time for the test against 1.
     /// A new word adds one to mkh. At the target it also fills the bar, opens the reward dialog,
     /// blocks the other input groups and sets state 7.
     /// </summary>
     private IEnumerator mkhValid(bool isAnswer)
    {
        if (db.checkPersonsName(typing) == 2)
        {
            
            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("یک کلمه اضافه پیدا شد");
            // Waits one frame before the sound and the toast animation.
            yield return 1;
            PlaySound(allaudio[6]);
            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
            mkh += 1;
            PlayerPrefs.SetInt("GloMkh", mkh);
            Mkh.text =  System.Collections.Fa.faConvert("" + mkh + "/" + mkhLim);
            if (mkh >= mkhLim)
            {
                GameObject.Find("CrtBar").GetComponent<SpriteRenderer>().size = new Vector2(
                    2.2f - 1.1f, 0.23f);  DialogCrt.SetActive(true);
                DialogCrt.transform.GetChild(0).GetComponent<Button>().interactable = true;
                 Gm.transform.GetChild(0).GetComponent<CanvasGroup>().interactable = false;
                GameObject.Find("BaseUi").GetComponent<CanvasGroup>().interactable = false;
                state = 7;
            }
            else
            {
                GameObject.Find("CrtBar").GetComponent<SpriteRenderer>().size = new Vector2(mkh * (1.1f / (mkhLim)),
                    0.23f);
            }
            GameObject.Find("Crt").GetComponent<Animator>().SetTrigger("RunCrt");
        }
        else if (db.checkPersonsName(typing) == 1)
        {
            PlaySound(allaudio[11]);
            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("قبلا پیداش کردی !");
            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
        }
        else
        {
            PlaySound(allaudio[11]);
         
        }
        print("MyCoroutine is now finished." + Time.time);
    }
     /// <summary>
     /// Reveals the box for letter c - check of answer a after (c - check) * 0.2 s, so the third
     /// letter appears at 0.4 s. Shared crossword boxes get the letter but no animation or colour.
     /// Boxes holding the challenge letter keep their own colour.
     /// </summary>
     private IEnumerator runDelayAnim(GameObject WrdAns, int c, int a,int check)
     {
         yield return new WaitForSeconds((c - check) * 0.2f);
         PlaySound(allaudio[0]);
         WrdAns.GetComponentInChildren<TextMesh>().text =
             answer[a].Substring(c - check, 1);
         if (!WrdAns.gameObject.GetComponent<WordScript>().isMoshtrk())
         {
             WrdAns.gameObject.GetComponent<Animator>().SetBool("RunAns", true);
             if (WrdAns.GetComponentInChildren<TextMesh>().text != addHrf)
             {
                 WrdAns.GetComponent<SpriteRenderer>().color = turWrd;
             }
         }
     }
     /// <summary>
     /// Enables and plays an effect after a delay, with sound soundId. When updateTxt is set it
     /// also refreshes the coin label at that moment, so the new total shows with the effect.
     /// </summary>
     private IEnumerator runDelay(GameObject obj, float delay,int soundId,bool updateTxt)
     {
         yield return new WaitForSeconds(delay);
         PlaySound(allaudio[soundId]);
         obj.SetActive(true);
         obj.GetComponent<ParticleSystem>().Play();
         if (updateTxt)
         {
             GameObject.Find("datC").GetComponent<Text>().text = System.Collections.Fa.faConvert(""+(coins-10));
         }
    }

    /// <summary>
    /// Ends the level once every answer is revealed. Only a win on the furthest unlocked level pays
    /// 6 coins and unlocks the next level; at the season's last level it unlocks the next season at
    /// level 0 instead. Replays pay nothing. Afterwards the level's saved words are deleted so a
    /// replay starts blank, and input is locked. The win panel then opens and becomes usable after
    /// 3.2 s, while the end effects play at 0, 2 and 4 s.
    /// </summary>
    void chkWn()
     {
         if (ansredNum == answer.Length)
         {
             if (lvl == lastlvl && fsl == lastfsl)
             {
                 
                 coins += 6;
                 
                 // Example: in a 5-level season, finishing level 3 unlocks level 4. Finishing
                 // level 4 moves lastfsl on and resets lastlvl and beforlv to 0.
                 if (lvl < numLvs-1)
                 {
                     lastlvl++;
                 }
                 else
                 {
                     if (fsl == lastfsl)
                     {
                         lastfsl += 1;
                         PlayerPrefs.SetInt("qWhfs", lastfsl);
                     }

                     lastlvl = 0;
                     beforlv = lastlvl;
                     PlayerPrefs.SetInt("yWhbefl", beforlv);
                 }
                 
                 PlayerPrefs.SetInt("yWhlv", lastlvl);
                 
                 PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                 PlayerPrefs.SetInt("lxRvClFk", coins-10);
                
             }
             
             // The saved words and count for this level are removed; ansredNum keeps its value in
             // memory until the next load.
             deletKey();
             state=1;
             //win
             Gm.GetComponent<CanvasGroup>().interactable = false;
             GameObject.Find("Canvas").transform.GetChild(7).gameObject.SetActive(true);
             GameObject.Find("Canvas").transform.GetChild(7).gameObject.GetComponent<CanvasGroup>().interactable=false;
             Invoke("activewin",3.2f);
                GameObject.Find("EndEff").transform.GetChild(0).gameObject.SetActive(true);
             GameObject.Find("EndEff").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
             PlaySoundVolume(allaudio[2], 0.4f);
            StartCoroutine(runDelay(GameObject.Find("EndEff").transform.GetChild(1).gameObject, 2, 5,false));
             StartCoroutine(runDelay(GameObject.Find("EndEff").transform.GetChild(2).gameObject, 4, 5,true));
             PlaySound(allaudio[3]);
             AdManeger();
         }

     }

    /// <summary>
    /// Makes the win panel usable after the 3.2 s delay set in chkWn.
    /// </summary>
    void activewin()
    {
        GameObject.Find("Canvas").transform.GetChild(7).gameObject.GetComponent<CanvasGroup>().interactable=true;
    }
    /// <summary>
    /// Picks a win-screen banner. Random.Range(0, 7) gives a value from 0 to 6, and values up to 5
    /// show the banner, so it appears 6 times in 7. The banner index comes from "DrThAsh" and
    /// cycles from 0 to 5 through the six links and the winnew0 to winnew5 sprites. Old click
    /// listeners are removed first, so one click opens one page. The link is captured before the
    /// index advances, so the sprite and link always match.
    /// </summary>
    void AdManeger()
    {
        int rndmBnr = Random.Range(0, 7);//random banner
        string[] links = new string[6];
        links[0] = "https://cafebazaar.ir/app/ir.bririvan.khastegari/?l=fa";
        links[1] = "https://cafebazaar.ir/app/ir.bririvan.majoon/?l=fa";
        links[2] = "https://cafebazaar.ir/app/ir.bririvan.soltaneGhalbha/?l=fa";
        links[3] = "https://cafebazaar.ir/app/ir.bririvan.choopan/?l=fa";
        links[4] = "https://cafebazaar.ir/app/ir.bririvan.Parchin/?l=fa";
        links[5] = "https://www.instagram.com/bririvan_app/";
        int bnrNum;
        bnrNum = PlayerPrefs.GetInt("DrThAsh", 0);
        string ur =links[bnrNum];
        if (rndmBnr <= 5)
        {
            EndAd.transform.GetChild(0).gameObject.SetActive(true);
            Image im = EndAd.transform.GetChild(0).GetComponent<Image>();
            im.sprite = Resources.Load<Sprite>("winnew"+bnrNum );
            EndAd.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
            EndAd.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
            {
                EndAd.transform.GetChild(0).GetComponent<NativeShareScript>().OpenBrowser(ur);
            });
            bnrNum += 1;
            if (bnrNum > 5)
            {
                bnrNum = 0;
            }
            PlayerPrefs.SetInt("DrThAsh",bnrNum);
     
        }
        else
        {
            EndAd.transform.GetChild(0).gameObject.SetActive(false);
        }

        // The second banner child is hidden in the first two seasons.
        if (fsl < 2)
        {
            EndAd.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reveal-one-letter button. At tutorial step 5 it first gives back 45 coins and moves to step
    /// 6 with state 0, which lets the second test pass. A tutorial hint that charges 45 therefore
    /// costs nothing overall.
    /// </summary>
    public void hlpOne()
    {
        if ((state == 10 && hlpNm == 5))
        {
            BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
            state = 0;
            GameObject.Find("Canvas").GetComponent<CanvasGroup>().interactable = true;
            hlpNm++;
            PlayerPrefs.SetInt("GYOhpNm", hlpNm);
            coins += 45;
            PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
            PlayerPrefs.SetInt("lxRvClFk", coins - 10);
            GameObject.Find("datC").GetComponent<Text>().text = System.Collections.Fa.faConvert("" + (coins - 10));
        }
        if ((state == 10 && hlpNm == 5) || (state==0))
        {
            if (!crss)
            {
                hlpOneWrd();
            }
            else
            {
                hlpOneCrss();
            }
        }

    }

    /// <summary>
    /// Needs at least 55 coins. It reveals the first '?' of the first unrevealed answer, saves it,
    /// charges 45 and stops after one letter. That leaves at least 10 coins, so the shown balance
    /// stays at 0 or above. Without enough coins it shows a toast and opens the shop. If the letter
    /// completes the word, the word is counted and chkWn runs before the box is drawn.
    /// </summary>
    public void hlpOneWrd()
    {
        if (coins >= 55)
        {
            for (int i = 0; i < answer.Length; i++)
            {
                if (svAns[i] != answer[i])
                {
                    for (int j = 0; j < answer[i].Length; j++)
                    {
                        if (svAns[i].Substring(j, 1) == "?")
                        {
                            StringBuilder itr = new StringBuilder(svAns[i]);
                            itr[j] = answer[i].Substring(j, 1)[0];
                            svAns[i] = itr.ToString();
                            
                            PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + i, "" + svAns[i]);
                            if (svAns[i] == answer[i])
                            {
                                //static wins
                                ansredNum++;
                                PlayerPrefs.SetInt("xWdAnsN" + fsl + "L" + lvl, ansredNum);
                                chkWn();
                            }
                            // The box index is the word's start offset plus j, computed as in
                            // checkValid.
                            int check = 0;
                            for (int m = 0; m < i + 1; m++)
                            {
                                check += answer[m].Length;
                            }
                            check -= answer[i].Length;
                            int chek = j + check;
                            // Child 0 is shrunk to zero scale before the reveal animation starts.
                            getWrdAns()[chek].transform.GetChild(0).localScale = Vector2.zero;
                            getWrdAns()[chek].GetComponentInChildren<TextMesh>().text =
                                svAns[i].Substring(j, 1);
                            getWrdAns()[chek].gameObject.GetComponent<Animator>().SetBool("RunAns", true);
                            getWrdAns()[chek].GetComponent<SpriteRenderer>().color = turWrd;
                            coins -= 45;
                            PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                            PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                            GameObject.Find("datC").GetComponent<Text>().text = System.Collections.Fa.faConvert("" + (coins - 10));
                            PlaySound(allaudio[4]);

                            BrdGrp.transform.GetChild(1).gameObject.SetActive(true);
                            GameObject.Find("Effect").GetComponent<ParticleSystem>().transform.position = getWrdAns()[chek].transform.position;
                            GameObject.Find("Effect").GetComponent<ParticleSystem>().Play();

                            return;
                        }
                    }
                }
            }
        }
        else
        {
            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("سکه کافی ندارید!");
            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
            enterShop();
        }

    }
       /// <summary>
       /// Crossword version of hlpOneWrd, with the same 55-coin check. A box that is not shared is
       /// shown and charged 45 as usual. For a shared box, the second branch only runs when
       /// svAns[i] is shorter than answer[i]. When it is not shorter, the letter stays recorded and
       /// saved in svAns, no coins are taken, and the loop moves on to the next '?'.
       /// </summary>
       public void hlpOneCrss()
    {
        if (coins >= 55)
        {
            for (int i = 0; i < answer.Length; i++)
            {
                if (svAns[i] != answer[i])
                {
                    for (int j = 0; j < answer[i].Length; j++)
                    {
                        if (svAns[i].Substring(j, 1) == "?")
                        {
                            StringBuilder itr = new StringBuilder(svAns[i]);
                            itr[j] = answer[i].Substring(j, 1)[0];
                            svAns[i] = itr.ToString();
                            PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + i, "" + svAns[i]);
                            if (svAns[i] == answer[i])
                            {
                                //static wins
                                ansredNum++;
                                PlayerPrefs.SetInt("xWdAnsN" + fsl + "L" + lvl, ansredNum);
                                chkWn();
                            }
                            int check = 0;
                            for (int m = 0; m < i + 1; m++)
                            {
                                check += answer[m].Length;
                            }
                            check -= answer[i].Length;
                            int chek = j + check;
                            
                            BrdGrp.transform.GetChild(1).gameObject.SetActive(true);
                            GameObject.Find("Effect").GetComponent<ParticleSystem>().transform.position =
                                getWrdAns()[chek].transform.position;
                            GameObject.Find("Effect").GetComponent<ParticleSystem>().Play();
                            if (!getWrdAns()[chek].gameObject.GetComponent<WordScript>().isMoshtrk())
                            {
                                getWrdAns()[chek].GetComponentInChildren<TextMesh>().text =
                                    svAns[i].Substring(j, 1);
                                getWrdAns()[chek].gameObject.GetComponent<Animator>().SetBool("RunAns", true);
                                getWrdAns()[chek].GetComponent<SpriteRenderer>().color = turWrd;
                            

                                coins -= 45;
                                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                                PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                                GameObject.Find("datC").GetComponent<Text>().text =
                                    System.Collections.Fa.faConvert("" + (coins - 10));
                                PlaySound(allaudio[4]);
                                return;

                            }else if (svAns[i].Length < answer[i].Length)
                            {
                                // Appends the next missing letter, then reveals the box at the
                                // word's start plus the new length minus 1.
                                svAns[i] += answer[i].Substring(svAns[i].Length, 1);
                               
                                PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + i, "" + svAns[i]);
                                check = 0;
                                for (int m = 0; m < i + 1; m++)
                                {
                                    check += answer[m].Length;
                                }
                                check -= answer[i].Length;
                                chek = svAns[i].Length + check-1;
                                
                                getWrdAns()[chek].GetComponentInChildren<TextMesh>().text =
                                    svAns[i].Substring(chek-check, 1);
                                getWrdAns()[chek].gameObject.GetComponent<Animator>().SetBool("RunAns", true);
                                getWrdAns()[chek].GetComponent<SpriteRenderer>().color = turWrd;
                                coins -= 45;
                                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                                PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                                GameObject.Find("datC").GetComponent<Text>().text =
                                    System.Collections.Fa.faConvert("" + (coins - 10));
                                PlaySound(allaudio[4]);
                                return;
                            }

                        }
                    }
                }
            }
        }
        else
        {
            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("سکه کافی ندارید!");
            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
            enterShop();
        }

    }

    /// <summary>
    /// Reveals a whole word: it needs 60 coins and charges 50, for the first unrevealed answer
    /// only. The word is saved and counted, and chkWn runs before the coin charge is saved. The
    /// boxes get their letters and animation but no colour change. Unlike the one-letter hints, a
    /// low balance only shows a toast.
    /// </summary>
    public void hlpAll()
    {
        if (coins >= 60)
        {
            for (int i = 0; i < answer.Length; i++)
            {
                if (svAns[i] != answer[i])
                {
                    svAns[i] = answer[i];
                    PlayerPrefs.SetString("xRdAns" + fsl + "L" + lvl + i, "" + svAns[i]);
                    //static wins
                    ansredNum++;
                    PlayerPrefs.SetInt("xWdAnsN" + fsl + "L" + lvl, ansredNum);
                    chkWn();
                    coins -= 50;
                    PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                    PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                    PlaySound(allaudio[0]);
                    int check = 0;
                    for (int j = 0; j < i + 1; j++)
                    {
                        check += answer[j].Length;
                    }
                    check -= answer[i].Length;
                    for (int j = check; j < answer[i].Length + check; j++)
                    {
                        getWrdAns()[j].GetComponentInChildren<TextMesh>().text =
                            answer[i].Substring(j - check, 1);
                        getWrdAns()[j].gameObject.GetComponent<Animator>().SetBool("RunAns", true);
                    }
                    return;
                }
            }
        }
        else
        {
            txError.GetComponent<Text>().text = System.Collections.Fa.faConvert("سکه کافی ندارید!");
            txError.gameObject.GetComponent<Animator>().SetTrigger("RunScaleFade");
        }

    }
    /// <summary>
    /// Deletes the saved words and count of the current level. A later load then rebuilds the mask
    /// from '?' and the challenge letter.
    /// </summary>
    public void deletKey()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            PlayerPrefs.DeleteKey("xRdAns" + fsl + "L" + lvl + i);
        }
        PlayerPrefs.DeleteKey("xWdAnsN" + fsl + "L" + lvl);
    }
    /// <summary>
    /// Clears the guess and its label; checkValid calls this after every attempt.
    /// </summary>
    public void ClearTxt()
    {
        typing = "";
        wrdText.text = "" ;
    }
    /// <summary>
    ///using for make object of canvas btn
    /// </summary>
    public void creatNewObject(bool isCrss)
    {

        //direct wrd btn
        GameObject BkWrc = GameObject.Find("WrdCircle");
        // Makes one wheel tile per character of shuflekalame, named by its index.
        // WordScript.newWord gets the count and index, and its x and y offsets are added to the
        // wheel centre, one unit nearer in z. At tutorial step 1, tile 1 is untagged, and
        // checkValid tags it "word" again once step 1 is solved.
        for (int i = 0; i < shuflekalame.Length; i++)
        {
            GameObject brd = Instantiate(PrefabCubeW); 
            brd.name = i + "";
            brd.transform.SetParent(BkWrc.transform, true);
            WordScript ws=brd.AddComponent<WordScript>();
            ws.newWord(shuflekalame.Length,i, shuflekalame.Substring(i,1));
            Vector3 MyPos = new Vector3(BkWrc.transform.position.x + ws.getxWord(), BkWrc.transform.position.y + ws.getyWord(), BkWrc.transform.position.z-1);
            brd.transform.position = MyPos;
            brd.GetComponentInChildren<TextMesh>().text = shuflekalame.Substring(i, 1);
            brd.transform.GetChild(0).gameObject.name = "hrf" + i;
            if (hlpNm == 1)
            {
                if (i == 1)
                {
                    brd.tag = "Untagged";
                }
            }
            wrdbt.Add(brd);
        }

        // Plain levels get answer rows and crossword levels get the grid; both builders add boxes
        // to ans in answer order.
        if (!isCrss)
        {
            //direct wrd ans
            creatNewWrdAns();
         
        }else
        {
            //crss wrd
            creatCrssAns();
        }
    }

    /// <summary>
    /// Lays out one row of boxes per answer. Chidmn supplies the words per column, the start x, the
    /// box size and the spacing, based on the answer count and lengths. A column count of 100 means
    /// a single column. Otherwise updateChid gets the first word's length and the length of the
    /// first word in the next column.
    /// </summary>
    public void creatNewWrdAns()
    {

        float addX = 240;
        int parsh = 0;
        float size = 100;
        float space = 0;
        int perColumn = 3;
        Chidmn chidmn = new Chidmn(answer.Length, answer[0].Length);
        perColumn = chidmn.getParsh();
        if (perColumn != 100)
        {
            chidmn.updateChid(answer[0].Length, answer[perColumn].Length);
        }
        addX = chidmn.getAddX();
        size = chidmn.getSize();
        space = chidmn.getSpace();
        GameObject BkAns = GameObject.Find("Ansbkgg");
        for (int j = 0; j < answer.Length; j++)
        {
            parsh = j;
            
            if (perColumn != 100)
            {
                
                
                // At each multiple of perColumn except 0, the column moves left by one box size
                // plus the previous column's first-word length times the spacing, and row
                // numbering restarts.
                if (j % perColumn == 0 && j != 0)
                {
                    addX = addX - size - (answer[j - perColumn].Length * space);
                    parsh = 0;
                }
                else if (j >= perColumn)
                {
                    parsh = j - perColumn;
                }
                
            }
            else
            {
                // In a single column, x is recomputed for each word from its length; size 1 and 4
                // letters give 1.5.
                addX = size / 2 * (answer[j].Length - 1);
                parsh = j;
            }
            //creat new boxb
            for (int i = 0; i < answer[j].Length; i++)
            {
                GameObject brd = Instantiate(PrefabAns);
                brd.SetActive(true);
                brd.GetComponent<SpriteRenderer>().size = new Vector2(size, size);
                brd.transform.SetParent(BkAns.transform, false);
                WordScript ws = brd.GetComponent<WordScript>();
                // WordScript works out the position from the column x, row, spacing, canvas scale,
                // word length, and word and letter indices.
                ws.newWordAnsObj(addX, parsh, space,GameObject.Find("Canvas").transform.localScale.x,answer[j].Length,j, i, answer[j].Substring(i,1));
                
                Vector2 MyPos = new Vector2(ws.getxWord(), ws.getyWord());
              
                brd.transform.localPosition = MyPos;
                brd.name = j + "ans" + i;
                // Font size follows box size at 160 per unit.
                brd.GetComponentInChildren<TextMesh>().fontSize = (int) (size * 160);
                turWrd = Color.green;
                // Letters already revealed in svAns are drawn at once, in green.
                if (svAns[j].Substring(i,1) !="?")
                {
                    brd.GetComponentInChildren<TextMesh>().text = answer[j].Substring(i, 1);
                    brd.GetComponent<SpriteRenderer>().color = turWrd;
                }
                // Challenge levels use AnsBoxH and a grey board tint. Wherever the challenge
                // letter sits, its box is orange with yellow text. Plain levels use a teal tint.
                if (addHrf != "")
                {
                    brd.GetComponent<SpriteRenderer>().sprite = AnsBoxH;
                    BrdGrp.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(99, 99, 99, 255);
                    if (answer[j].Substring(i, 1) == addHrf)
                    {
                        brd.GetComponent<SpriteRenderer>().color =  new Color32(249, 112, 40, 255);
                        brd.GetComponentInChildren<TextMesh>().color = Color.yellow;
                    }
                }
                else
                {
                    BrdGrp.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(84, 198, 208, 255);
                }
                ans.Add(brd);
            }
        }
    }

    /// <summary>
    /// creat dynamic object for crossword
    /// </summary>
    public void creatCrssAns()
    {
        // Builds the crossword boxes from CrossManager's words. Words are read back by indexCrs
        // from svAns and answer, so getfinalWrd must return them in answer order. Shared cells are
        // not activated here. Each box records whether it is shared, which word it links to, and
        // its word and letter index. Its position is (cell x + addX) * size and (cell y + addY) *
        // size.
        GameObject BkAns = GameObject.Find("Ansbkgg");
        crsMng = new CrossManager(answer);
        
        float addX = crsMng.getAddX();
        float addY = crsMng.getAddY();
        float size = crsMng.getSize();
        int indexCrs = 0; 
        foreach (KlmeScript klm in crsMng.getfinalWrd())
        {
            for (int i = 0; i < klm.getklme().Length ; i++)
            {
                
                
                GameObject brd = Instantiate(PrefabAns);
                
                if(!klm.gethorfs()[i].isMoshtrk())
                {
                    brd.SetActive(true);
                }
                
                brd.GetComponent<SpriteRenderer>().size = new Vector2(size, size);
                brd.GetComponentInChildren<TextMesh>().fontSize = (int)(size * 160);
                brd.transform.SetParent(BkAns.transform, false);
                WordScript ws = brd.GetComponent<WordScript>();
                ws.setMshtrk(klm.gethorfs()[i].isMoshtrk());
                ws.setConctedKlm(klm.gethorfs()[i].getConctedKlme());
                ws.setNumKlm(indexCrs);
                ws.setNumWrd(i);
                Vector2 MyPos = new Vector2((klm.gethorfs()[i].getxHrf() + addX)*size,
                    (klm.gethorfs()[i].getyHrf() + addY)*size);

                brd.transform.localPosition = MyPos;
                brd.name = indexCrs + "CrssAns" + i;
                 BrdGrp.transform.GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(200, 148, 255, 255);
                brd.GetComponent<SpriteRenderer>().sprite = AnsBoxS;
                brd.GetComponentInChildren<TextMesh>().color = new Color32(73, 255, 120, 255);

                // turWrd becomes a dark colour on crossword boards, and later reveals use that
                // colour.
                turWrd =new Color32(64, 51, 51, 255);
                if (svAns[indexCrs].Substring(i, 1) != "?")
                {
                    brd.GetComponentInChildren<TextMesh>().text = answer[indexCrs].Substring(i, 1);
                    brd.GetComponent<SpriteRenderer>().color = turWrd;
                }
                ans.Add(brd);
            }
            indexCrs++;
        }
    }
    /// <summary>
    /// Builds a rect from the world position and the lossy-scaled rect size, then shifts it by the
    /// pivot's distance from the centre. With pivot 0.5 nothing moves; with pivot x 0 and width
    /// 100, x becomes position.x - 50.
    /// </summary>
    public static Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        Rect rect = new Rect(transform.position.x, transform.position.y, size.x, size.y);
        rect.x -= ((0.5f - transform.pivot.x) * size.x);
        rect.y -= ((0.5f - transform.pivot.y) * size.y);
        return rect;
    }

    /// <summary>
    /// Lets a pending season scroll start. state 20 keeps Escape, the reshuffle and the one-letter
    /// hint idle until updatFlgMve sets state back to 0.
    /// </summary>
    public void HoldrMvePermission()
    {
        holdrMvePerm = true;
        PlaySound(allaudio[0]);
        GameObject.Find("EndEff").transform.GetChild(0).gameObject.SetActive(false);
        state = 20;
    }
   
    /// <summary>
    /// Builds the map for the shown season. If a season was unlocked since the last arrival scroll
    /// (fslbefor below lastfsl), the previous season's buttons are built first, and the scroll, its
    /// effects and Canvas child 8 are set up. When there is no holder, BtNum buttons are laid out
    /// by MpScript and joined by a path line. The buttons are styled and locked as needed, and the
    /// flag is placed.
    /// </summary>
    public void creatObjectBtLv(int BtNum)
    {
        if (fslbefor < lastfsl)
        {
            Destroy(btnHolder);btnHolder = null;
            // creatbeforObjLv sets offsetHolder to 12.8, so the new holder built below starts one
            // map height higher.
            creatbeforObjLv(numLvsbefr);
            fslbefor = lastfsl;
            PlayerPrefs.SetInt("qWhbeffs", fslbefor);
            holdrMve = true;
            GameObject.Find("Canvas").transform.GetChild(8).gameObject.SetActive(true);
            GameObject.Find("EndEff").transform.GetChild(0).gameObject.SetActive(true);
            GameObject.Find("EndEff").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            PlaySound(allaudio[2]);
        }
        if (btnHolder == null) {
            GameObject MpLv = GameObject.Find("MpLv");
            btnHolder = new GameObject();
            btnHolder.name = "BtnHolder";
            btnHolder.transform.SetParent(MpLv.transform, false);
            btnHolder.transform.localPosition = new Vector2(0, offsetHolder);
            SpriteRenderer sprite = btnHolder.AddComponent<SpriteRenderer>();
            sprite.sprite = Resources.Load<Sprite>("mpbg");
            NewBtLvLine = Instantiate(line);
            NewBtLvLine.transform.SetParent(MpLv.transform, false);
            NewBtLvLine.startWidth = 0.05f;
            NewBtLvLine.startColor = new Color32(133, 88, 48, 255);
            NewBtLvLine.endColor = new Color32(133, 88, 48, 255);
            NewBtLvLine.useWorldSpace = false;
            NewBtLvLine.sortingOrder = 1;
            // The line has BtNum + 2 points: one 8.8 below the holder's start, one per button, and
            // one 3.3 above the last button.
            NewBtLvLine.positionCount = BtNum + 2;
            NewBtLvLine.name = "LineMp";
            NewBtLvLine.SetPosition(0, new Vector3(0,offsetHolder-8.8f, 0));
            // Reset so that later rebuilds start at y 0.
            offsetHolder = 0;

            MpScript mpscr = new MpScript(BtNum,fsl);
            for (int i = 0; i < BtNum; i++)
            {
                GameObject btn = Instantiate(LvbtnObj);
                btn.transform.SetParent(btnHolder.transform, false);
                Vector3 MyPos = new Vector3((mpscr.getxWord(i)), (mpscr.getyWord(i)), 0);
                btn.transform.localPosition = MyPos;
                // Line points are the button's local position plus the holder's world position.
                NewBtLvLine.SetPosition(i+1, MyPos+btnHolder.transform.position);
                btn.name = i + "";
                // Special buttons keep their sprite and show child 1, coloured blue for the first
                // and third. Other buttons show lvlChanger(fsl) + i, with font size 85 from 10, 70
                // from 100 and 60 from 215 upward. Below 10 they keep the prefab's own font size.
                if (i == chinsh1 || i == chinsh3)
                {
                    btn.GetComponent<SpriteRenderer>().sprite = item2Sprite;
                    btn.transform.GetChild(1).gameObject.SetActive(true);
                    btn.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.blue;
                }
                else if (i == chinsh2)
                {
                    btn.GetComponent<SpriteRenderer>().sprite = item1Sprite;
                    btn.transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().text =
                        System.Collections.Fa.faConvert("" + (lvlChanger(fsl)+i));
                    if ((lvlChanger(fsl)+i) >= 215)
                    {
                        btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 60;
                    }
                    else
                    {
                        if ((lvlChanger(fsl)+i) >= 100)
                        {
                            btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 70;
                        }
                        else
                        {
                            if ((lvlChanger(fsl)+i) >= 10)
                            {
                                btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 85;
                            }
                        }
                    }
                }

                // Only the furthest season has locked buttons, namely those past lastlvl; earlier
                // seasons are fully open.
                if (i > lastlvl && fsl == lastfsl)
                {
                    btn.tag = "lvlBtLock";
                    btn.GetComponent<SpriteRenderer>().color = new Color32(144, 214, 255, 150);
                    btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().color = new Color32(77, 81, 52, 255);
                }

                // Past the last season, every button is tagged for the update page.
                if (fsl >= maxFsl)
                {
                    btn.tag = "lvlUpdate";

                }
            }
            NewBtLvLine.SetPosition(BtNum+1, new Vector3(0, 3.3f, 0) + btnHolder.transform.GetChild(BtNum - 1).transform.position);
            strtFlg = btnHolder.transform.GetChild(0).transform.position;
            FlgLv.gameObject.SetActive(false);
            // The flag appears only in the furthest season, at beforlv. If levels were cleared
            // since it was last drawn, it flies to lastlvl, and beforlv is saved so the flight
            // plays only once.
            if (fsl == lastfsl)
            {
                FlgLv.gameObject.SetActive(true);
                FlgLv.gameObject.GetComponent<ParticleSystem>().Play();
                FlgLv.position = btnHolder.transform.GetChild(beforlv).transform.position;
                if (beforlv < lastlvl)
                {
                    //fly before lv to end lv
                    strtFlg = btnHolder.transform.GetChild(beforlv).transform.position;
                    endFlg = btnHolder.transform.GetChild(lastlvl).transform.position;
                    float posx1 = strtFlg.x;
                    float posy1 = strtFlg.y;
                    float posx2 = endFlg.x;
                    float posy2 = endFlg.y;
                    // atan2 of dx and y1 - y2, plus π, gives a heading whose cosine and minus sine
                    // point from start to end. For dx 3 and dy 4: atan2(3, -4) + π ≈ 5.64, with
                    // cos 0.8 and sin -0.6. That gives fspeedY 0.04 and fspeedX 0.03, a speed of
                    // 0.05 along (3, 4).
                    double angle = Mathf.Atan2(posx2 - posx1,
                                      posy1 - posy2) + (float)Math.PI;
                    fspeedY = 0.05f * (float)Math.Cos(angle);
                    fspeedX = -0.05f * (float)Math.Sin(angle);
                    startFMve = true;
                    mohrPlayed = true;
                    beforlv = lastlvl;
                    PlayerPrefs.SetInt("yWhbefl", beforlv);
                }

                // Arrival scroll: the flag starts on the previous season's last button and flies
                // at 0.02 toward the new first button. lineSpeed is 1.5 * cos(atan2(0, 12.8) + π)
                // = -1.5, so the holders move down 1.5 units per second.
                if (holdrMve)
                {
                    FlgLv.position = FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position;
                    strtFlg = FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position;
                    endFlg = btnHolder.transform.GetChild(0).transform.position;
                    float posx1 = strtFlg.x;
                    float posy1 = strtFlg.y;
                    float posx2 = endFlg.x;
                    float posy2 = endFlg.y;
                    double angle = Mathf.Atan2(posx2 - posx1,
                                      posy1 - posy2) + (float)Math.PI;
                    fspeedY = 0.02f * (float)Math.Cos(angle);
                    fspeedX = -0.02f * (float)Math.Sin(angle);
                    double angle2 = Mathf.Atan2(0,
                                      12.8f) + (float)Math.PI;
                    lineSpeed = 1.5f *(float)Math.Cos(angle2);
                    
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the previous season's map at y 0 as a locked copy for the arrival scroll. It has
    /// its own path line of BtNum points in local space. Button numbers use lvlChanger(fsl - 1).
    /// </summary>
    public void creatbeforObjLv(int BtNum)
    {
        offsetHolder = 12.8f;
        GameObject MpLv = GameObject.Find("MpLv");
        FkbtnHolder = new GameObject();
        FkbtnHolder.name = "BtnHolderfake";
        FkbtnHolder.transform.SetParent(MpLv.transform, false);
        SpriteRenderer sprite = FkbtnHolder.AddComponent<SpriteRenderer>();
        sprite.sprite = Resources.Load<Sprite>("mpbg");
        beforBtLvLine = Instantiate(line);
        beforBtLvLine.name = "LineMpBef";
        beforBtLvLine.transform.SetParent(MpLv.transform, false);
        beforBtLvLine.startWidth = 0.05f;
        beforBtLvLine.startColor = new Color32(133, 88, 48, 255);
        beforBtLvLine.endColor = new Color32(133, 88, 48, 255);
        beforBtLvLine.useWorldSpace = false;
        beforBtLvLine.sortingOrder = 1;
        beforBtLvLine.positionCount = BtNum;
        
        MpScript mpscr = new MpScript(BtNum, fsl-1);
        //the previous season's special levels, as inMp sets them for a season of its size
        int[] chinshBefr = BtNum == 5 ? new[] { 1, 2, 4 } : BtNum == 10 ? new[] { 3, 6, 9 } : BtNum == 15 ? new[] { 4, 9, 14 } : new[] { 6, 13, 19 };
        for (int i = 0; i < BtNum; i++)
        {
            GameObject btn = Instantiate(LvbtnObj);
            btn.transform.SetParent(FkbtnHolder.transform, false);
            Vector3 MyPos = new Vector3((mpscr.getxWord(i)), (mpscr.getyWord(i)), 0);
            btn.transform.localPosition = MyPos;
            beforBtLvLine.SetPosition(i,  MyPos);
            btn.name = i + "";
            btn.tag = "lvlBtLock";
            if (i == chinshBefr[0] || i == chinshBefr[2])
            {
                btn.GetComponent<SpriteRenderer>().sprite = item2Sprite;
                btn.transform.GetChild(1).gameObject.SetActive(true);
                btn.transform.GetChild(1).GetComponent<SpriteRenderer>().color = Color.blue;
            }
            else if (i == chinshBefr[1])
            {
                btn.GetComponent<SpriteRenderer>().sprite = item1Sprite;
                btn.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().text =
                    System.Collections.Fa.faConvert("" + (lvlChanger(fsl - 1) + i));
                if ((lvlChanger(fsl - 1) + i) >= 215)
                {
                    btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 60;
                }
                else
                {
                    if ((lvlChanger(fsl - 1) + i) >= 100)
                    {
                        btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 70;
                    }
                    else
                    {
                        if ((lvlChanger(fsl - 1) + i) >= 10)
                        {
                            btn.transform.GetChild(0).GetComponentInChildren<TextMesh>().fontSize = 85;
                        }
                    }
                }
            }
            

        }
    }
    /// <summary>
    /// Runs each fixed step. During an arrival scroll, both holders and both lines move down until
    /// the new holder reaches y 0. The flag rides on the old last button while that button is above
    /// -6.4. The flight starts on the first step where that button's y lies in (-6.5, -6.4], since
    /// (int) truncates toward zero. At 1.5 units per second and the default 0.02 s step, the button
    /// moves 0.03 per step, so it lands inside that window. Afterwards the old holder is destroyed
    /// and state returns to 0.
    /// </summary>
    private void updatFlgMve()
    {
        
        if (holdrMve && holdrMvePerm)
        {

            if (btnHolder.transform.localPosition.y > 0)
            {
                btnHolder.transform.Translate(0f, lineSpeed * Time.fixedDeltaTime, 0f);
                NewBtLvLine.gameObject.transform.Translate(0f, lineSpeed * Time.fixedDeltaTime, 0f);
                FkbtnHolder.transform.Translate(0f, lineSpeed * Time.fixedDeltaTime, 0f);
                beforBtLvLine.gameObject.transform.Translate(0f, lineSpeed * Time.fixedDeltaTime, 0f);
                endFlg = btnHolder.transform.GetChild(0).transform.position;
                if (FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position.y > -6.4f)
                {
                    strtFlg = FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position;
                    FlgLv.position = FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position;
                }
                else
                {
                    if (!startFMve)
                    {
                        if (((int) (FkbtnHolder.transform.GetChild(numLvsbefr - 1).transform.position.y * 10)) == -64)
                        {
                            startFMve = true;mohrPlayed = true;
                        }
                    }
                }

            }
            else
            {
                Destroy(FkbtnHolder);Destroy(beforBtLvLine.gameObject);
                holdrMve = false;
                holdrMvePerm = false;
                state = 0;
                
            }
            
        }
        // The flight plays its sound once, then moves the flag by speed * step * 30 until its y
        // reaches endFlg.y. At speed 0.05 and a 0.02 s step, that is 0.03 per step.
        if (startFMve && fsl == lastfsl)
        {
            if (mohrPlayed)
            {
                PlaySound(allaudio[13]);
                mohrPlayed = false;
            }
            if (FlgLv.position.y < endFlg.y)
            {
                FlgLv.Translate(fspeedX * Time.fixedDeltaTime * 30f, fspeedY * Time.fixedDeltaTime * 30f, 0);
            }
            else
            {
                startFMve = false;
            }
        }
    }
    /// <summary>
    /// Flies the flag from button 0 to button 4, so the holder needs at least five buttons.
    /// </summary>
    public void moveTest()
    {
        FlgLv.position = btnHolder.transform.GetChild(0).transform.position;
        strtFlg = btnHolder.transform.GetChild(0).transform.position;
        endFlg = btnHolder.transform.GetChild(4).transform.position;

        float posx1 = strtFlg.x;
        float posy1 = strtFlg.y;
        float posx2 = endFlg.x;
        float posy2 = endFlg.y;
        double angle = Mathf.Atan2(posx2 - posx1,
                          posy1 - posy2) + (float) Math.PI;
        fspeedY = 0.05f * (float) Math.Cos(angle);
        fspeedX = -0.05f * (float) Math.Sin(angle);
        startFMve = true;
    }


    public List<GameObject> getWrdBtn()
    {
        return wrdbt;
    }
    /// <summary>
    /// Both lists are returned as they are. ans holds the boxes in answer order, which the offset
    /// sums in checkValid and the hints rely on.
    /// </summary>
    public List<GameObject> getWrdAns()
    {
        return ans;
    }

    /// <summary>
    /// Encodes the UTF-8 bytes as Base64, so "10" becomes "MTA=".
    /// </summary>
    public string encoood(string input)
    {
        byte[] temp = System.Text.Encoding.UTF8.GetBytes(input);
        return System.Convert.ToBase64String(temp);
    }
    /// <summary>
    /// Inverse of encoood; Convert.FromBase64String throws FormatException on text that is not
    /// Base64.
    /// </summary>
    public string decoood(string input)
    {
        byte[] temp = System.Convert.FromBase64String(input);
        return System.Text.Encoding.UTF8.GetString(temp);
    }
    /// <summary>
    /// Reads coins from the Base64 key, defaulting to 100 on the first run. int.Parse throws if the
    /// decoded text is not an integer. sound defaults to 0, which means on.
    /// </summary>
    private void load0()
    {
        coins = int.Parse(decoood(PlayerPrefs.GetString("lxRvCl", encoood("100"))));
        coinsFk = PlayerPrefs.GetInt("lxRvClFk", coins-10);
        sound = PlayerPrefs.GetInt("sound");
    }

    /// <summary>
    /// Progress keys default to 0, so a new install starts at season 0, level 0.
    /// </summary>
    private void load1()
    {
        lastfsl = PlayerPrefs.GetInt("qWhfs");
        fslbefor = PlayerPrefs.GetInt("qWhbeffs");
        lastlvl = PlayerPrefs.GetInt("yWhlv");
        beforlv = PlayerPrefs.GetInt("yWhbefl");

    }
    /// <summary>
    /// Builds each word's default mask, with '?' for every letter except the challenge letter,
    /// which is shown. A saved string is preferred when one exists. For example, answer ABC with
    /// challenge letter B gives "?B?". mkh and mkhLim default to their current values, which means
    /// a target of 5 on the first run. hlpNm defaults to 0, which starts the tutorial.
    /// </summary>
    private void load()
    {
        for (int i = 0; i < answer.Length; i++)
        {
            string temp = "";
            for (int j = 0; j < svAns[i].Length; j++)
            {
               
                if (answer[i][j].ToString() != addHrf)
                {
                    temp += "?";
                }
                else
                {
                    temp += addHrf;
                }
            }
            svAns[i] = PlayerPrefs.GetString("xRdAns" + fsl + "L" + lvl + i, "" + temp);
        }
        ansredNum = PlayerPrefs.GetInt("xWdAnsN" + fsl + "L" + lvl);
        mkh = PlayerPrefs.GetInt("GloMkh", mkh);
        mkhLim = PlayerPrefs.GetInt("UlyMkLim", mkhLim);
        hlpNm = PlayerPrefs.GetInt("GYOhpNm");
    }

    /// <summary>
    /// Adds purchased coins, saves both coin keys and counts one more purchase under itemName.
    /// </summary>
    public void SaveCc(int addCoins,string itemName)
    {
        coins += addCoins;
        PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
        PlayerPrefs.SetInt("lxRvClFk", coins-10);
        int itemCntTemp=PlayerPrefs.GetInt(itemName,0);
        PlayerPrefs.SetInt(itemName,itemCntTemp+1);
    }

    /// <summary>
    /// Refreshes the coin label, which shows coins - 10.
    /// </summary>
    public void UpdateCc()
    {
        GameObject.Find("datC").GetComponent<Text>().text = System.Collections.Fa.faConvert("" + (coins-10));
    }

    /// <summary>
    /// Moves rect under parent, with unit scale, at the parent's origin.
    /// </summary>
    public void SetParentAndReset
        (RectTransform rect, Transform parent)
    {
        rect.SetParent(parent);
        rect.localScale= new Vector3(1, 1, 1);
        rect.localPosition = Vector3.zero;
    }

    //in app bazaar
    public void bItmOne()
    {
        // Shows a waiting dialog without a close button and starts a store purchase for one
        // product id. The next three buttons differ only in the id.
        PlaySound(allaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarPlugin.BazaarIAB.purchaseProduct("Mrshd_1_pk");

    }

    public void bItmtwo()
    {
        PlaySound(allaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarPlugin.BazaarIAB.purchaseProduct("Mrshd_2_pk");
    }

    public void bItmthree()
    {
        PlaySound(allaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarPlugin.BazaarIAB.purchaseProduct("Mrshd_3_pk");
    }

    public void bItmfour()
    {
        PlaySound(allaudio[0]);
        showDialog("در حال ارتباط با بازار ...", false);
        BazaarPlugin.BazaarIAB.purchaseProduct("Mrshd_4_pk");
    }
    //tapsell
    public static TapsellSDK.TapsellAd ad = null;

    //place add 0 = holder , 1 = in words btn
    public void inV(int placeVd)
    {
        // Rewarded video: placeVd 0 pays 17 coins and any other value pays 20. state 2 makes
        // hideDialog re-enable the game afterwards. The SDK is set up and the reward listener is
        // registered on each call. Coins are added only when the result is both completed and
        // rewarded, and are then saved and shown.
        PlaySound(allaudio[0]);

        state = 2;
        showDialog("برای دریافت جایزه  ،  ویدیو \n را تا انتها ببینید", false);
        TapsellSDK.Tapsell.initialize(
            "YOUR_TAPSELL_APP_KEY");
        TapsellSDK.Tapsell.setDebugMode(true);
        TapsellSDK.Tapsell.setPermissionHandlerConfig(1);
        TapsellSDK.Tapsell.setRewardListener(result =>
        {
            if (result.completed && result.rewarded)
            {
                PlaySound(allaudio[5]);
                if (placeVd == 0)
                {
                    showDialog(
                   " +17 سکه اضافه شد\nدر صورتی که به سکه بیشتری\nاحتیاج دارید وارد فروشگاه شوید",
                        true);

                    coins += 17;
                }
                else
                {
                    showDialog(
                   " +20 سکه اضافه شد\nدر صورتی که به سکه بیشتری\nاحتیاج دارید وارد فروشگاه شوید",
                        true);

                    coins += 20;
                }
                
                PlayerPrefs.SetString("lxRvCl", encoood(coins.ToString()));
                PlayerPrefs.SetInt("lxRvClFk", coins - 10);
                GameObject.Find("datC").GetComponent<Text>().text =
                    System.Collections.Fa.faConvert("" + (coins - 10));
            }
        });
        // Each place has its own ad zone.
        if (placeVd == 0)
        {
            loadV("YOUR_TAPSELL_ZONE_ID_HOLDER", false);
        }
        else
        {
            loadV("YOUR_TAPSELL_ZONE_ID_WORDS", false);
        }

    }

    /// <summary>
    /// Requests an ad for the zone. On success the dialog hides and the ad shows with back allowed,
    /// immersive mode and free rotation. No ad, an error or no network each show a dialog with its
    /// close button. An expired ad is requested again for the same zone.
    /// </summary>
    private void loadV(string zone, bool cached)
    {
        TapsellSDK.Tapsell.requestAd(zone, cached, (result) =>
        {
            // loaded
            hideDialog();
            ad = result;
            TapsellSDK.TapsellShowOptions tso = new TapsellSDK.TapsellShowOptions();
            tso.backDisabled = false;
            tso.immersiveMode = true;
            tso.rotationMode = TapsellSDK.TapsellShowOptions.ROTATION_UNLOCKED;
            tso.showDialog = true;
            TapsellSDK.Tapsell.showAd(ad, tso);
        }, zoneId =>
        {
            // no ad available
            showDialog("در حال حاضر ویدیویی برای نمایش وجود\nندارد لطفا بعدا تلاش کنید ", true);
        }, error =>
        {
            // error occurred
            showDialog("خطا! اینترنت را چک کنید و\nدوباره امتحان کنید ...", true);
        }, zoneId =>
        {
            //no network
            showDialog("لطفا اینترنت را چک کنید و\nدوباره امتحان کنید ...", true);
        }, result =>
        {
            //expirnig
            ad = null;
            loadV(result.zoneId, false);
        });
    }

    // handled in all cases
    public void hideDialog()
    {
        // Closes the dialog and restores input. In state 1 it re-enables the shop; in state 2 it
        // re-enables the game and returns to free play. Other states change nothing.
        Dialog.SetActive(false);
        if (state == 1)
        {
            Ss.GetComponent<CanvasGroup>().interactable = true;
        }
        else if (state == 2)
        {
            Gm.GetComponent<CanvasGroup>().interactable = true;
            state = 0;
        }
    }

    /// <summary>
    /// Shows the message; showBtn toggles child 1, the close button.
    /// </summary>
    public void showDialog(string expl, bool showBtn)
    {
        Dialog.SetActive(true);
        Dialog.GetComponentInChildren<Text>().text = System.Collections.Fa.faConvert(expl);
        Dialog.transform.GetChild(1).gameObject.SetActive(showBtn);
    }

    /// <summary>
    /// Opens the tutorial panel. state 10 and a non-interactive canvas block normal input until the
    /// step is closed. The hand is shown, placed and rotated as requested, and StartHnd fires its
    /// animation trigger after the current clip. Steps 1 and 2 use a short panel placed low at
    /// -1.8. Steps 3 and 4 sit at -4.5, and step 3 also shows child 2. Other steps are centred.
    /// </summary>
    private void showHlp(string expl, bool showBtn, bool showHnd, Vector2 poss, float degg,string trigger)
    {
        state = 10;
        GameObject.Find("Canvas").GetComponent<CanvasGroup>().interactable = false;
        
        GameObject temp = BrdGrp.transform.GetChild(6).gameObject;
        temp.SetActive(true);
        temp.transform.GetChild(0).GetComponentInChildren<TextMesh>().text = System.Collections.Fa.faConvert(expl);
        temp.transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(showBtn);
        temp.transform.GetChild(1).gameObject.SetActive(showHnd);
        temp.transform.GetChild(1).localPosition = poss;
        temp.transform.GetChild(1).eulerAngles= new Vector3(0, 0, degg);
        StartCoroutine(StartHnd(temp,showHnd,poss,degg, trigger));
        //resize
        GameObject.Find("HlpBgImg").GetComponent<SpriteRenderer>().size = new Vector2(6.2f, 4.3f);
        temp.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(true);
        temp.transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(false);
        temp.transform.GetChild(2).gameObject.SetActive(false);
        if (hlpNm == 1 || hlpNm == 2)
        {
            temp.transform.GetChild(0).localPosition = new Vector2(0, -1.8f);
            GameObject.Find("HlpBgImg").GetComponent<SpriteRenderer>().size = new Vector2(6.2f, 2.8f);
            temp.transform.GetChild(0).transform.GetChild(3).gameObject.SetActive(false);
            temp.transform.GetChild(0).transform.GetChild(4).gameObject.SetActive(true);
        }else if (hlpNm == 3)
        {
            temp.transform.GetChild(0).localPosition = new Vector2(0, -4.5f);
            temp.transform.GetChild(2).gameObject.SetActive(true);
            
        }
        else if (hlpNm == 4)
        {
            temp.transform.GetChild(0).localPosition = new Vector2(0, -4.5f);
        }
        else
        {
            temp.transform.GetChild(0).localPosition = new Vector2(0, 0);
        }

    }

    /// <summary>
    /// Shows tutorial step hlpNm when its level condition holds. Steps 0, 1 and 2 show anywhere;
    /// step 3 on level 1; step 4 on level 2; step 5 from level 4. Step 6 needs level 2 and step 7
    /// level 3, both from season 1 onward. Step 8 needs level 4 from season 2 onward. A step whose
    /// condition fails waits for a later board. Steps advance in CloseHlpBtn, checkValid, hlpOne
    /// and startRndMve.
    /// </summary>
    private void HlpMngr()
    {
        if (hlpNm == 0)
        {
            //welcome to game
            showHlp("به بازی\" مرشد \"خوش آمدید\nبا وصل کردن مهره های حروف\nکه  روی  گردونه چوبی ریخته\nشده کلمه بسازید...", true,false,new Vector2(0,-8),0,string.Empty);

        }
        else if (hlpNm == 1)
        {
            //show btn
            showHlp(
                "کلماتی که با جای خالی مشخص\nشده اند را پیدا کنید،برای نمونه\nکلمه» شل «را بساز... ", false,
                true, new Vector2(0, -8), 0, "Hnd1Mv");
        }else if (hlpNm == 2)
        {
            showHlp(
                "آفرین \nحالا با ساختن کلمه» شغل «این\nمرحله را به پایان برسانید...", false,
                true, new Vector2(0, -8), 0,"Hnd2Mv");
        }else if (hlpNm == 3 && lvl==1)
        {
            // Level 1 is a crossword in 5-level seasons, which is the level type this step
            // explains.
            showHlp(
                "بازی جدولی: \nدر این مدل از بازی کلمات بصورت\nجدولی بهم متصل شده اند و با پیدا\nکردن هر کلمه یک حرف کلمه دیگر\nمشخص میشود", true, false,
                new Vector2(0.5f, 1.85f), -150, "FlashMv");
        }else if (hlpNm == 4 && lvl == 2)
        {
            
            // In the first season's data, level 2 is the entry with a letter after '+'.
            showHlp(
                "بازی چالش یک حرف: \nدر این مدل از بازی تمام کلمات در \nیک حرف مشترک هستند و محل این\nحروف به شما نمایش داده میشود", true, true,
                new Vector2(-2, -0.3f), -18, "Hnd0Mv");
        }else if (hlpNm == 5 && lvl >= 4)
        {
            showHlp(
                "ممکنه برای پیدا کردن کلمات نیاز\nبه راهنمایی داشته باشی ،  برای\nنمونه اکنون از دکمه راهنمایی\nاستفاده کن...", false, true,
                new Vector2(1.7f, -6.5f), -150, "Hnd0Mv");
        }else if (hlpNm == 6 && lvl >= 2  && fsl>=1)
        {
            showHlp(
                "'گاهی بهم ریختن حروف میتواند\nبه پیدا شدن کلمات کمک کند   ،\nبرای نمونه  اکنون  از دکمه\nجابجایی استفاده کن...", false, true,
                new Vector2(-2, -4.3f), 19, "Hnd0Mv");
        }else if (hlpNm == 7 && lvl >= 3 && fsl >= 1)
        {
            showHlp(
                "در بازی علاوه بر کلمات اصلی،\nمیتوانید کلمات اضافی نیز پیدا\nکنید، برای هر کلمه یک کارت\nدریافت میکنید و با جمع کردن\nتعدادی کارت جایزه میگیرید ", true, true,
                new Vector2(2, -4.8f), 0, "Hnd0Mv");
        }else if (hlpNm == 8 && lvl >= 4 && fsl >= 2)
        {
            showHlp(
                "دقت کنید که در تمام مراحل\nاین بازی حرف» آ «بصورت» ا «\nاستفاده خواهد شد", true, false,
                new Vector2(-2, 0), 0, "");
        }
    }
    /// <summary>
    /// Waits for the length of the overlay's current layer-0 clip, then fires the hand trigger
    /// unless the trigger is empty.
    /// </summary>
    IEnumerator StartHnd(GameObject obj, bool showHnd, Vector2 poss, float degg,string trigger)
    {
        yield return new WaitForSeconds(obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        if (trigger != "")
        {
            obj.GetComponent<Animator>().SetTrigger(trigger);
        }
    }
    /// <summary>
    /// Close button of the tutorial. Step 0 moves to step 1, untags wheel tile 1 as creatNewObject
    /// does for boards opened at step 1, and shows step 1 at once. Steps 3, 4, 7 and 8 close and
    /// advance. Steps 1, 2, 5 and 6 ignore the button, because they advance through play in
    /// checkValid, hlpOne and startRndMve.
    /// </summary>
    public void CloseHlpBtn()
    {
        PlaySound(allaudio[0]);
        if (hlpNm == 0)
        {
            hlpNm++;
            PlayerPrefs.SetInt("GYOhpNm", hlpNm);
            wrdbt[1].tag = "Untagged";
            BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
            HlpMngr();

        }
        else if(hlpNm == 3 ||hlpNm == 4 || hlpNm == 7 ||hlpNm==8)
        {
            BrdGrp.transform.GetChild(6).gameObject.SetActive(false);
            state = 0;
            GameObject.Find("Canvas").GetComponent<CanvasGroup>().interactable = true;
            hlpNm++;
            PlayerPrefs.SetInt("GYOhpNm", hlpNm);
        }
    }

     public int getHlpNum()
    {
        return hlpNm;
    }
}
