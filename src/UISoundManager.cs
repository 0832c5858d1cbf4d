/*
 * Attaches a sound effect to each button in buttons, chosen by the SEList value at the same index
 * in seNum. Start first lets patch rewrite some seNum entries, then builds one
 * PointerDown/PointerUp EventTrigger entry pair per sound and adds the pair matching each button's
 * number to an EventTrigger it attaches to that button. The pointer-down handlers do nothing;
 * sounds play on pointer-up through the SampleSoundManager singleton, except the slide-open sound,
 * which plays from the button's onClick instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UISoundManager : MonoBehaviour {
    /// <summary>
    /// Parallel to seNum: buttons[i] uses the sound number seNum[i], so seNum needs at least as
    /// many entries as buttons.
    /// </summary>
    public List<Button> buttons = new List<Button>();
    public List<int> seNum = new List<int>();
    void Start()
    {
        // Must run before the loop below, because it changes the sound numbers that the loop
        // reads.
        patch();
        //event
        EventTrigger.Entry slideOpenEvent = new EventTrigger.Entry();
        slideOpenEvent.eventID = EventTriggerType.PointerDown;
        slideOpenEvent.callback.AddListener((eventData) => { onPointerDown00(); });

        EventTrigger.Entry slideCloseEvent = new EventTrigger.Entry();
        slideCloseEvent.eventID = EventTriggerType.PointerUp;
        slideCloseEvent.callback.AddListener((eventData) => { onPointerUp00(); });

        EventTrigger.Entry openSoundEvent = new EventTrigger.Entry();
        openSoundEvent.eventID = EventTriggerType.PointerDown;
        openSoundEvent.callback.AddListener((eventData) => { onPointerDown01(); });

        EventTrigger.Entry closeSoundEvent = new EventTrigger.Entry();
        closeSoundEvent.eventID = EventTriggerType.PointerUp;
        closeSoundEvent.callback.AddListener((eventData) => { onPointerUp01(); });

        EventTrigger.Entry saveSoundEvent = new EventTrigger.Entry();
        saveSoundEvent.eventID = EventTriggerType.PointerDown;
        saveSoundEvent.callback.AddListener((eventData) => { onPointerDown17(); });

        EventTrigger.Entry saveSoundEvent2 = new EventTrigger.Entry();
        saveSoundEvent2.eventID = EventTriggerType.PointerUp;
        saveSoundEvent2.callback.AddListener((eventData) => { onPointerUp17(); });

        EventTrigger.Entry testSoundEvent = new EventTrigger.Entry();
        testSoundEvent.eventID = EventTriggerType.PointerDown;
        testSoundEvent.callback.AddListener((eventData) => { onPointerDown18(); });

        EventTrigger.Entry testSoundEvent2 = new EventTrigger.Entry();
        testSoundEvent2.eventID = EventTriggerType.PointerUp;
        testSoundEvent2.callback.AddListener((eventData) => { onPointerUp18(); });

        EventTrigger.Entry stampSoundEvent = new EventTrigger.Entry();
        stampSoundEvent.eventID = EventTriggerType.PointerDown;
        stampSoundEvent.callback.AddListener((eventData) => { onPointerDown21(); });

        EventTrigger.Entry stampSoundEvent2 = new EventTrigger.Entry();
        stampSoundEvent2.eventID = EventTriggerType.PointerUp;
        stampSoundEvent2.callback.AddListener((eventData) => { onPointerUp21(); });

        EventTrigger.Entry yButtonSEvent = new EventTrigger.Entry();
        yButtonSEvent.eventID = EventTriggerType.PointerDown;
        yButtonSEvent.callback.AddListener((eventData) => { onPointerDown24(); });

        EventTrigger.Entry yButtonSEvent2 = new EventTrigger.Entry();
        yButtonSEvent2.eventID = EventTriggerType.PointerUp;
        yButtonSEvent2.callback.AddListener((eventData) => { onPointerUp24(); });

        EventTrigger.Entry nButtonSEvent = new EventTrigger.Entry();
        nButtonSEvent.eventID = EventTriggerType.PointerDown;
        nButtonSEvent.callback.AddListener((eventData) => { onPointerDown25(); });

        EventTrigger.Entry nButtonSEvent2 = new EventTrigger.Entry();
        nButtonSEvent2.eventID = EventTriggerType.PointerUp;
        nButtonSEvent2.callback.AddListener((eventData) => { onPointerUp25(); });

        EventTrigger.Entry cantStampSoundEvent = new EventTrigger.Entry();
        cantStampSoundEvent.eventID = EventTriggerType.PointerDown;
        cantStampSoundEvent.callback.AddListener((eventData) => { onPointerDown39(); });

        EventTrigger.Entry cantStampSoundEvent2 = new EventTrigger.Entry();
        cantStampSoundEvent2.eventID = EventTriggerType.PointerUp;
        cantStampSoundEvent2.callback.AddListener((eventData) => { onPointerUp39(); });

        //下準備
        for (int i = 0; i < buttons.Count; i++)
        {
            // Every listed button gets an EventTrigger, even when its number matches no case
            // below; such a button plays nothing.
            buttons[i].gameObject.AddComponent<EventTrigger>();
            switch (seNum[i])
            {
                // Slide-open buttons get their entries but play through onClick, so the sound
                // fires only when a click completes, unlike the other sounds, which fire on any
                // pointer release over the button.
                case (int)SEList.SlideOpen:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(slideOpenEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(slideCloseEvent);
                    buttons[i].onClick.AddListener(() => { onClick00(); });
                    break;
                case (int)SEList.Open:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(openSoundEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(closeSoundEvent);
                    break;
                case (int)SEList.EventSave:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(saveSoundEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(saveSoundEvent2);
                    break;

                case (int)SEList.EventTest:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(testSoundEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(testSoundEvent2);
                    break;

                case (int)SEList.Stamp:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(stampSoundEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(stampSoundEvent2);
                    break;

                case (int)SEList.YButton:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(yButtonSEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(yButtonSEvent2);
                    break;

                case (int)SEList.NButton:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(nButtonSEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(nButtonSEvent2);
                    break;

                case (int)SEList.CantStamp:
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(cantStampSoundEvent);
                    buttons[i].GetComponent<EventTrigger>().triggers.Add(cantStampSoundEvent2);
                    break;

                default:
                    break;

            }
        }


    }

    //スライドバー開き
    public void onPointerDown00()
    {

    }
    //スライドバー閉じ
    public void onPointerUp00()
    {

    }
    //スライドバー開き
    public void onClick00()
    {
        // Called from the onClick listener added for SlideOpen buttons; the matching pointer
        // handlers stay empty.
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.SlideOpen);
    }
    //Enent開き
    public void onPointerDown01()
    {
    }
    //Enent閉じ
    public void onPointerUp01()
    {
        //SE
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.Open);
    }

    //イベントの保存
    public void onPointerDown17()
    {
    }
    //イベントの保存
    public void onPointerUp17()
    {
        //SE
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.EventSave);
    }

    //ためし撃ち
    public void onPointerDown18()
    {
    }
    //ためし撃ち
    public void onPointerUp18()
    {
        //SE
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.EventTest);
    }

    //押印
    public void onPointerDown21()
    {
    }
    //押印
    public void onPointerUp21()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.Stamp);
    }

    //YButton
    public void onPointerDown24()
    {
    }
    //YButton
    public void onPointerUp24()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.YButton);
    }

    //nButton
    public void onPointerDown25()
    {
    }
    //nButton
    public void onPointerUp25()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.NButton);
    }

    //CantStamp
    public void onPointerDown39()
    {
    }
    //CantStamp
    public void onPointerUp39()
    {
        SingletonMonoBehaviour<SampleSoundManager>.Instance.PlaySE((int)SEList.CantStamp);
    }

    /// <summary>
    /// When the fourth button is named HintBtn, remaps the sound numbers at indices 3 to 6 and 8 to
    /// 9 to CantStamp and index 10 to Stamp, leaving indices 0 to 2 and 7 as set. It reads
    /// buttons[3] and writes seNum up to index 10, so it needs at least 4 buttons and 11 sound
    /// numbers or the indexing throws.
    /// </summary>
    public void patch()
    {
        if (buttons[3].name == "HintBtn")
        {
            seNum[3] = (int)SEList.CantStamp;
            seNum[4] = (int)SEList.CantStamp;
            seNum[5] = (int)SEList.CantStamp;
            seNum[6] = (int)SEList.CantStamp;
            seNum[8] = (int)SEList.CantStamp;
            seNum[9] = (int)SEList.CantStamp;
            seNum[10] = (int)SEList.Stamp;
        }
    }
}
