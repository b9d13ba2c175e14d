/*
 * Groups style settings for the register and feedback windows. DesignData holds one RegisterData
 * and one FeedBackData, whose properties carry colors, font sizes, an icon path and a title
 * height, all as strings.
 */
namespace CommonRegister.ViewModels
{
    class DesignData
    {
        /// <summary>
        /// RegisterData is a struct, so this field holds its own copy, and assigning it from
        /// another variable copies every property.
        /// </summary>
        public RegisterData registerData;

        public FeedBackData feedBackData;
    }

    /// <summary>
    /// Values are kept as unparsed strings, so nothing here checks that a color or size is well
    /// formed.
    /// </summary>
    struct RegisterData
    {
        public string TitleBackColor { get; set; }

        public string CloseForeColor { get; set; }

        public string TextForeColor { get; set; }

        public string ButtonBackColor { get; set; }

        public string BuyButtonBackColor { get; set; }

        public string LinkForeColor { get; set; }

        public string TextFontSize { get; set; }

        public string IconPath { get; set; }

        /// <summary>
        /// The height is a string like the other values, not a number.
        /// </summary>
        public string TitleHeightPx { get; set; }

    }

    struct FeedBackData
    {
        public string TitleBackColor { get; set; }

        public string TextForeColor { get; set; }

        public string CloseForeColor { get; set; }

        public string SubmitBtnBackColor { get; set; }

        public string LinkForeColor { get; set; }

        /// <summary>
        ///对话框的底部按钮颜色
        /// </summary>
        public string MsgButtonBackColor { get; set; }

        public string TextFontSize { get; set; }

        public string SuccessIconColor { get; set; }

        public string FailedIconColor { get; set; }
    }
}
