/*
 * Raises property-change notifications for derived models, taking the property name either as a
 * string or from a lambda whose body text is parsed. The lambda overload reduces the expression to
 * a name and passes it to the string overload, which raises the event only when a handler is
 * attached.
 */
namespace CommonRegister.Models
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    /// <summary>
    /// Model基类，实现INotifyPropertyChanged 属性改变通知接口
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变时调用，为了使用后期绑定机制，属性名使也可使用LINQ lambda表达式 形式传递
        /// 如 OnPropertyChanged(p => Account);
        /// </summary>
        /// <param name="property">p => PropertyName</param>
        protected void OnPropertyChanged(Expression<Func<object, object>> property)
        {
            string body = property.Body.ToString();
            // Keeps the text after the last dot of the body, so a lambda reading ProductName
            // yields "ProductName". A trailing parenthesis, such as one from a wrapping
            // conversion, is stripped below.
            string propertyName = body.Substring(body.LastIndexOf(".") + 1);

            if (propertyName.EndsWith(")"))
            {
                propertyName = propertyName.Substring(0, propertyName.Length - 1);
            }

            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// 属性改变时调用
        /// </summary>
        /// <param name="propertyName">传递属性名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the notification is simply dropped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
