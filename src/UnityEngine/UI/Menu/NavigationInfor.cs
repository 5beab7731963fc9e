using UnityEngine;

namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// One page exchange: the pages, what becomes of the source, and the fade order. PageData fills
    /// every field one by one, so it stays a struct of exactly these fields.
    /// </summary>
    public struct NavigationInfor
    {
        public int pageIndex;
        public IPage sourcePage;
        public IPage nextPage;
        public bool defocusSource;
        public bool hideSource;
        public bool inoperative;
        public bool resetSourceIndex;
        public bool instantly;
        public EFadeMode fadeMode;
    }
}
