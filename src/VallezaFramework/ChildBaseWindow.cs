namespace VallezaFramework
{
    /// <summary>
    /// A row of a list: a window that knows its index and can be selected.
    /// </summary>
    public abstract class ChildBaseWindow : BaseWindow
    {
        public int itemIndex;

        public virtual void InitData(int itemIndexValue, string content)
        {
            itemIndex = itemIndexValue;
        }

        public virtual void OnSelect()
        {
        }

        public virtual void OnUnSelect()
        {
        }
    }
}
