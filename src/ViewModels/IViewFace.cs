using System;

namespace CommonRegister.ViewModels
{
    /// <summary>
    /// 面板类需要实现这个接口
    /// </summary>
    internal interface IViewFace
    {
        /// <summary>
        /// 取消按钮操作
        /// </summary>
        Action Cancel { get; set; }
        /// <summary>
        /// 关闭按钮操作
        /// </summary>
        Action Close { get; set; }
        /// <summary>
        /// 确定按钮操作
        /// </summary>
        Action Sure { get; set; }
    }
}
