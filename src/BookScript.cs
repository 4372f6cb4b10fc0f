/*
 * Drives an in-game book panel whose pages move through an integer index: -1 is the home page, 0
 * to 29 are entries keyed "Doodling_N", and 30 is the escape-success page. Start hides the panel
 * and wires its buttons. Show opens the panel at the home page. PrePage and NextPage step the
 * index and toggle the home and success pages at the two ends. For any page in between, they call
 * SetContext, which loads the sprite, name and distance from Base and the text from
 * DoolingDescribe. SetContext then fades all four UI elements in through the repeating ChnageColor
 * callback.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class BookScript : MonoBehaviour
{
    [Header("关闭按钮")]
    public Button CloseBtn;
    [Header("书籍按钮")]
    public Button BookBtn;
    [Header("主页按钮")]
    public Button HomeBtn;
    [Header("上一页")]
    public Button PreBtn;
    [Header("下一页")]
    public Button NextBtn;
    [Header("图片")]
    public Image _img;
    [Header("标题")]
    public Text _title;
    [Header("描述")]
    public Text _desc;
    [Header("距离文本")]
    public Text _distance;
    [Header("最开始页面")]
    public GameObject HomePage;
    [Header("逃离成功页面")]
    public GameObject SuccessPage;

    /// <summary>
    /// Meaning by value: -1 means the home page, 0 to 29 each show one DoolingDescribe entry, and
    /// 30 is the success page. Show resets it to -1 before any page turn.
    /// </summary>
    int CurrentPageIndex;
    /// <summary>
    /// Doubles as the success-page index, one past the last description key "Doodling_29".
    /// </summary>
    int MaxPageIndex=30;
    /// <summary>
    /// The home page's index. Stepping below it closes the book rather than wrapping around.
    /// </summary>
    int MinPageIndex=-1;
    /// <summary>
    /// Text for each page, keyed with the same string passed to Base for the sprite, name and
    /// distance. There are 30 entries, Doodling_0 to Doodling_29, so every index from 0 to 29 has a
    /// match.
    /// </summary>
    Dictionary<string, string> DoolingDescribe = new Dictionary<string, string>
    {
        { "Doodling_0", "" +
            "一到晚上，脑子里就会蹦出一些令人毛骨悚然的东西...\n" +
            "为什么就不能一直白天呢？"},
        { "Doodling_1", "" +
            "医生：“很快就好了，不痛的！”\n" +
            "话还没说完，针就扎在了我的屁股上了!!!\n" +
            "o(╥﹏╥)o  ...."},
        { "Doodling_2", "" +
            "已经不能用痛来形容了！简直要命！！！\n" +
            "一个大钳子活生生把我的牙齿连根拔起！\n" +
            "下次再给我什么好吃的好玩的...\n" +
            "我也不会去拔牙了!!!"},
        { "Doodling_3", "" +
            "一间挤满人的教室，一群家长谈话欢笑的声音，夹杂着一些小孩子哭啼的声音...\n" +
            "老师：“来，你就坐在这里吧。”\n" +
            "老爸：“老师那就麻烦你了，我还有事忙，要先走了！”\n" +
            "老师：“好，您放心！”\n" +
            "老爸：“你要乖乖听老师话，我有事先走了，等放学了再来接你哈！”\n" +
            "我：“嗯...”"},
        { "Doodling_4", "" +
            "第一次考试，有点紧张~\n" +
            "老妈给我准备了一根火腿肠和两个红鸡蛋!\n" +
            "说这样我就能考100分了!\n" +
            "不知道真的假的...\n" +
            "总之，请火腿肠和鸡蛋保佑我考个100分吧!"},
        { "Doodling_5", "" +
            "我想不明白,\n" +
            "长大了，每天还要工作,\n" +
            "烦恼会越来越多... \n" +
            "可是他们为什么还要长大呢？"},
        { "Doodling_6", "" +
            "吃多点，现在在长身体呢! \n" +
            "怎么这么晚才回来啊！\n" +
            "作业写完了没？\n" +
            "快去睡觉，明天还要上学呢！\n" +
            "成绩怎么退步了？是不是上课开小差了？\n" +
            "......"},
        { "Doodling_7", "" +
            "充满期待，紧张！\n" +
            "九年寒窗磨一剑，终于要接受考验！\n" +
            "又有一点点不舍...\n" +
            "中考之后，\n" +
            "我们都会去哪里呢？\n" +
            "我们，还会再见吗？？？"},
        { "Doodling_8", "" +
            "写不完的作业，做不完的试卷...\n" +
            "有点想放弃了!\n" +
            "唉!老妈又煲汤给我喝了...\n" +
            "好吧,再坚持一下下！\n" +
            "不能辜负爸妈还有老师的期望！\n" +
            "加油！！！"},
        { "Doodling_9", "" +
            "熬过多少个日日夜夜就为了这一天！\n" +
            "它终于来了！\n" +
            "虽然这些日子很累，但这绝对是值得的！\n" +
            "我一定要好好抓住这个机会，去掌握自己的未来！\n" +
            "为了自己，也为了一直在背后支持我的家人！！！"},
        { "Doodling_10", "" +
            "千盼万盼，终于拿到了这张船票！\n" +
            "此刻，已经开始幻想着新学校的模样，新的同学，新的故事...\n" +
            "......\n" +
            "也要和你们说再见了，这三年来我们一起努力奋斗的老同学们！\n" +
            "我们都要各自奔向远方，希望你们能一直快乐！\n" +
            "期待未来的某一天，我们再相见！"},
        { "Doodling_11", "" +
            "以前总想着能离开家出趟远门，\n" +
            "那该多自由，多快乐啊！\n" +
            "现在终于出远门了，\n" +
            "再也不用被爸妈管了，自由啦！\n" +
            "不过...\n" +
            "好像并没有想象中快乐...\n" +
            "说实话，我...有点想家了！"},
        { "Doodling_12", "" +
            "不知道该去做什么？\n" +
            "也不知道喜欢做什么？\n" +
            "但总想去做点什么..."},
        { "Doodling_13", "" +
            "有人说，没谈过恋爱的大学是不完整的！\n" +
            "可是，这到底是为了恋爱而恋爱，\n" +
            "还是说，恋爱就是这样子的呢？\n" +
            "我也渴望恋爱，\n" +
            "但是我会找到属于我的爱情吗...\n" +
            "希望月老能行行好吧，让我能遇到合适的人吧！"},
        { "Doodling_14", "" +
            "现在就业形势严峻，去考个研会不会更好？\n" +
            "可是万一考研失败了...岂不是浪费时间了！\n" +
            "考研成功的话，毕业后真的会更好吗？\n" +
            "......\n" +
            "要不要再拼一把试试？"},
        { "Doodling_15", "" +
            "走出这个校门，我们就要各奔东西了！\n" +
            "不知道我们能不能再见...\n" +
            "只希望你们都能找到好工作，好归宿！\n" +
            "生活过得都快乐！\n" +
            ".....\n" +
            "那我走了啊，记得常联系！\n" +
            "我们有缘再见！"},
        { "Doodling_16", "" +
            "“对不起，你的履历与我们的要求不太符合。”\n" +
            "“那你先回去吧，等我们电话通知！”\n" +
            "“这个岗位己经满人了，我们公司有另外的岗位，我觉你挺合适的！”\n" +
            "“你才刚出来工作，最主要是能学到东西，等你有能力了，工资自然会给你升上去！”\n" +
            "......"},
        { "Doodling_17", "" +
            "天天催着业绩...\n" +
            "没业绩我下个月还要吃土呢！\n" +
            "我也不想这样啊...\n" +
            "工资少，事儿多！\n" +
            "唉！什么时候才能过上好生活啊..."},
        { "Doodling_18", "" +
            "有人说，婚姻是一座围城。\n" +
            "里面的人想出来，外面的人想进去。\n" +
            "而我却在城门外徘徊...\n" +
            "年龄不小了，家里催得紧！\n" +
            "可是，我不想那么早被婚姻束缚，\n" +
            "我还有很多事要去做！\n" +
            "但是这样，我好像又太自私了点..."},
        { "Doodling_19", "" +
            "是不是该去创造一份属于自己的事业了？\n" +
            "但是，这年头，创业九死一生，\n" +
            "要是失败的话，我还能从头开始吗？\n" +
            "我也总不能一直在打工吧...\n" +
            "我也有自己想做的事啊！"},
        { "Doodling_20", "" +
            "要不要去买个房呢？\n" +
            "有了房子后，归属感就会强一点啊，\n" +
            "不像租房一样，\n" +
            "担心哪一天房东不租了就把我赶出来了！\n" +
            "......\n" +
            "买房的话，这也意味着我要成为一个房奴了！\n" +
            "十年？二十年？甚至更长..."},
        { "Doodling_21", "" +
            "看着同事每天开着车上班，那叫一个羡慕啊！\n" +
            "哪像我，天天挤着公交地铁上班...\n" +
            "还老迟到...\n" +
            "车证我也到手好几年了,\n" +
            "可是拿证到现在方向盘我都没碰过...\n" +
            "好吧！省省钱生活，再拼一拼业绩！\n" +
            "看能不能尽早实现这个目标！"},
        { "Doodling_22", "" +
            "就这样，一个新的生命来到了这个世界！\n" +
            "我也多了一份责任！\n" +
            "有了你这么可爱的一个小生命！\n" +
            "我一定要更加努力！\n" +
            "赚钱给你买奶粉，买玩具！\n" +
            "等你再长大点，我就要带你去很多很多地方玩！\n" +
            "所以你要健康快乐地长大啊！\n" +
            "等我老了，可是要你带我去玩的！"},
        { "Doodling_23", "" +
            "有时候真的是被气到了！\n" +
            "长大了，说又说不听了！\n" +
            "多说几句又觉得我们唠叨了！\n" +
            "到底是我们的教育方式不对呢\n" +
            "还是怎么滴...\n" +
            "我们也只是希望你能健康快乐长大，\n" +
            "希望你能一直平平安安啊..."},
        { "Doodling_24", "" +
            "上了年纪，毛病就多了！\n" +
            "有时候觉得心闷，有时候又头痛!\n" +
            "时不时哪里又出点毛病...\n" +
            "去检查又说小问题，\n" +
            "可这小问题一多了，问题就大了!\n" +
            "唉...\n" +
            "不知道死神哪天就会对我下手了..."},
        { "Doodling_25", "" +
            "时间...过得真快！\n" +
            "头发已经开始发白了！\n" +
            "转眼间，\n" +
            "孩子都已经毕业出来工作了！\n" +
            "也懂事了，懂得关心父母了，\n" +
            "知道我喜欢喝茶，\n" +
            "还买了好茶叶回来，\n" +
            "真的长大了！"},
        { "Doodling_26", "" +
            "你终于找到属于你的另一半了！\n" +
            "我心里的那块大石头终于落下了！\n" +
            "从一个小娃娃到长大成人，再到结婚组成一个新家庭！\n" +
            "看似很长，实则很短！\n" +
            "之后，你也会体会到当父母的不易了！\n"},
        { "Doodling_27", "" +
            "是啊！我很喜欢喝茶，他们都知道的！\n" +
            "所以他们都会寄来一些好茶叶！\n" +
            "都挺好喝的！\n" +
            "可是，好像缺了点什么？\n" +
            "......\n" +
            "应该是缺了点人吧！"},
        { "Doodling_28", "" +
            "人一老，什么毛病都有，\n" +
            "天天躺在床上，闷得慌！\n" +
            "想起来，又起不来...\n" +
            "还要麻烦孩子们照顾我！\n" +
            "唉..."},
        { "Doodling_29", "" +
            "这充满遗憾的一生...在死亡面前，只剩下回忆，美好的回忆！\n" +
            "生不带来，死不带去的！一切又变得没有什么意义了！\n" +
            "或许这一生本来就没有意义吧！\n" +
            "不过...要是我走了以后，还会有人提起我，\n" +
            "谈论起我年少时的事迹，或者聊起我曾经的作品。\n" +
            "那我想，这就是我来到这个世界的意义吧！\n" +
            "至少，我来过这个世界了，也好好活过！"}
        };

    // Start is called before the first frame update
    void Start()
    {
        // Hides the panel first so the book starts closed, then registers the handlers. BookBtn is
        // the only route that reopens it.
        Hide();
        BookBtn.onClick.AddListener(Show);
        CloseBtn.onClick.AddListener(Hide);
        HomeBtn.onClick.AddListener(Close);
        PreBtn.onClick.AddListener(PrePage);
        NextBtn.onClick.AddListener(NextPage);
    }

    void Show()
    {
        print("点击");
        gameObject.SetActive(true);
        SuccessPage.SetActive(false);
        // Every opening starts from the home page, whatever page was left showing when the book
        // was hidden.
        CurrentPageIndex = -1;
        // Only the overlay pages are toggled here; the image and text elements keep whatever the
        // last SetContext put in them.
        HomePage.SetActive(true);
        AudioControl.Instance.PlaySound("Sound_PageTurn");
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    void Close()
    {
        // HomeBtn leaves the book entirely by loading the "Home" scene through Base, unlike
        // CloseBtn, which only hides the panel.
        Base.Instance.LoadScene("Home");
    }

    void PrePage()
    {
        // Leaving the success page (index 30) hides its overlay so the page-29 content beneath
        // shows again.
        if(CurrentPageIndex== MaxPageIndex)
        {
            SuccessPage.SetActive(false);
        }
        CurrentPageIndex -= 1;
        AudioControl.Instance.PlaySound("Sound_PageTurn");
        // Going back from the home page gives -2, which is reset to -1 and closes the panel. The
        // next Show starts from the home page anyway.
        if (CurrentPageIndex<MinPageIndex)
        {
            CurrentPageIndex = -1;
            Hide();
        }
        else if(CurrentPageIndex == MinPageIndex)
        {
            HomePage.SetActive(true);
        }
        else
        {
            // For example, index 29 gives the key "Doodling_29".
            string key = "Doodling_" + CurrentPageIndex;
            SetContext(key);
        }
    }

    void NextPage()
    {
        // From the home page, its overlay is hidden so that page 0 can be seen.
        if (CurrentPageIndex == MinPageIndex)
        {
            HomePage.SetActive(false);
        }
        CurrentPageIndex += 1;
        // Pressing next on the success page would give 31. The index is clamped back to 30 with no
        // sound and no change on screen.
        if(CurrentPageIndex > MaxPageIndex)
        {
            CurrentPageIndex = MaxPageIndex;
        }
        else
        {
            AudioControl.Instance.PlaySound("Sound_PageTurn");
            // Example: from 29, the step to 30 shows the success overlay instead of loading
            // content, since there is no "Doodling_30" entry.
            if (CurrentPageIndex == MaxPageIndex)
            {
                SuccessPage.SetActive(true);
            }
            else
            {
                string key = "Doodling_" + CurrentPageIndex;
                SetContext(key);
            }
        }
    }

    void SetContext(string key)
    {
        // Color is a struct, so each copy is edited and then assigned back; changing the copy's
        // alpha alone would not affect the element.
        Color ImgColor = _img.color;
        Color TitleColor = _title.color;
        Color DescColor = _desc.color;
        Color DisColor = _distance.color;

        // Every element starts fully transparent before new content is put in, so the page fades
        // in rather than popping.
        float alpha = 0;
        ImgColor.a = alpha;
        TitleColor.a = alpha;
        DescColor.a = alpha;
        DisColor.a = alpha;

        _img.color = ImgColor;
        _title.color = TitleColor;
        _desc.color = DescColor;
        _distance.color = DisColor;

        _img.sprite = Base.Instance.GetDoodlingSprite(key);
        _title.text = Base.Instance.GetDoodlingName(key);
        // The distance from Base is shown with a "cm" suffix.
        _distance.text = Base.Instance.GetDoodlingDistance(key) + "cm";
        string descrStr = "暂时还没写！！！！！！！！！！！！！！！！！！！！";
        // A key missing from the dictionary falls back to the placeholder string instead of
        // throwing on lookup.
        if (DoolingDescribe.ContainsKey(key))
        {
            descrStr = DoolingDescribe[key];
        }
        _desc.text = descrStr;

        // Cancels any fade still running from a quick earlier page turn. Without this, two
        // repeating callbacks would each add 0.05 per tick and the fade would run at double speed.
        CancelInvoke("ChnageColor");
        // Starts immediately and repeats every 0.05 seconds. The fade is stopped from inside
        // ChnageColor once it is opaque.
        InvokeRepeating("ChnageColor", 0, 0.05f);
    }

    void ChnageColor()
    {
        Color ImgColor = _img.color;
        Color TitleColor = _title.color;
        Color DescColor = _desc.color;
        Color DisColor = _distance.color;

        // The new alpha is read from the image alone and copied to all four elements, which keeps
        // them in step. About 20 ticks of 0.05 take alpha from 0 to 1, roughly one second.
        float alpha = _img.color.a+0.05f;
        ImgColor.a = alpha;
        TitleColor.a = alpha;
        DescColor.a = alpha;
        DisColor.a = alpha;

        _img.color = ImgColor;
        _title.color = TitleColor;
        _desc.color = DescColor;
        _distance.color = DisColor;

        // Checked with >= because repeated float additions may not land exactly on 1; Unity clamps
        // values above 1 when drawing.
        if (alpha >= 1)
        {
            CancelInvoke("ChnageColor");
        }
    }
}
