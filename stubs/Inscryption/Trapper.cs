// Stand-in for the card game's trapper shop: the skinning knife laid out on the table, which the
// player buys with a click. The pelts for sale are no part's concern.
using System.Collections;
using UnityEngine;

namespace DiskCardGame
{
    /// <summary>Something on the table the player can click.</summary>
    public class GenericMainInputInteractable : MonoBehaviour
    {
        public void SetEnabled(bool enabled) => this.enabled = enabled;
    }

    /// <summary>The trapper's pelt shop.</summary>
    public class BuyPeltsSequencer : ManagedBehaviour
    {
        public const int KnifePrice = 7;

        private GameObject knife;

        private GenericMainInputInteractable knifeInteractable;

        private void Awake()
        {
            knife = new GameObject("SkinningKnife");
            knife.transform.SetParent(transform);
            knifeInteractable = knife.AddComponent<GenericMainInputInteractable>();
            knifeInteractable.SetEnabled(false);
            knife.SetActive(false);
        }

        /// <summary>The shop opens: the knife is laid out and can be clicked.</summary>
        public IEnumerator BuyPelts()
        {
            Singleton<ViewManager>.Instance.SwitchToView(View.Default);
            knife.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            knifeInteractable.SetEnabled(true);
        }

        /// <summary>The knife is clicked: with the teeth and room in the pack, the player buys it.</summary>
        public void OnPurchaseKnifePressed()
        {
            RunState run = RunState.Run;
            if (run.currency < KnifePrice || run.consumables.Count >= run.MaxConsumables) return;
            run.currency -= KnifePrice;
            run.consumables.Add("SkinningKnife");
            knife.SetActive(false);
        }
    }
}
