// Stand-in for I2 Localization's Localize component: it holds a term and shows the term's text,
// from the same data as Localization.Get, on the UILabel beside it.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string Term { get; private set; }

        public void SetTerm(string primary)
        {
            SetTerm(primary, null);
        }

        public void SetTerm(string primary, string secondary)
        {
            Term = primary;
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = Localization.Get(primary) ?? string.Empty;
            }
        }
    }
}
