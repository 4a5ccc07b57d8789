/*
 * Runs a single static dialogue box. setDialogue shows the first sentence and freezes the player,
 * each later Space press shows the next sentence, and a press after the last one hides the panel
 * and restores movement. inDialogue stays true for 500 ms after closing, so the closing press
 * cannot reopen the dialogue through PlayerController's raycast.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;


namespace Dravavex
{
    public class UIManager : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textboxHelper;
        [SerializeField] private GameObject panelHelper;
        /// <summary>
        /// Static copies of the serialized fields are filled in Start, so setDialogue needs no
        /// instance but works only after Start has run.
        /// </summary>
        private static TextMeshProUGUI textbox;
        private static GameObject panel;
        private static int sentenceCounter;
        private static bool inDialogue;
        private static Queue<string> sentenceQ;
        private static int openedFrame;

        // Start is called before the first frame update
        void Start()
        {
            textbox = textboxHelper;
            panel = panelHelper;
            inDialogue = false;
            DontDestroyOnLoad(this);
        }

        // Update is called once per frame
        void Update()
        {
            // The Space press that opens dialogue in PlayerController is not handled here on that
            // frame, whichever of the two updates first.
            if (inDialogue && Input.GetKeyDown(KeyCode.Space) && Time.frameCount != openedFrame)
            {
                if (sentenceQ.Count > 0)
                {
                    textbox.text = sentenceQ.Dequeue();
                }
                else if (sentenceQ.Count == 0)
                {
                    panel.SetActive(false);
                    PlayerController.canMove = true;
                    SetInteractable();
                }
            }
        }

        public static void setDialogue(Queue<string> sentences)
        {
            // Requests made while a dialogue or its cooldown is active, or with an empty queue,
            // are ignored.
            if (inDialogue == false && sentences.Count > 0)
            {
                sentenceQ = sentences;
                panel.SetActive(true);
                inDialogue = true;
                openedFrame = Time.frameCount;
                PlayerController.canMove = false;
                textbox.text = sentenceQ.Dequeue();
            }
        }

        private async void SetInteractable()
        {
            // Unity's synchronization context resumes this on the main thread.
            await Task.Delay(500);
            inDialogue = false;
        }
    }
}
