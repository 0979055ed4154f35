using System.Windows.Forms;
using ScenseBase;
using CXML_XMLHelper;

namespace SymeVex
{
    /// <summary>
    /// 创建窗时窗类的状态：绘制、操作
    /// </summary>
    public enum WINDOWS_CREATE_STATE
    {
        /// <summary>
        /// 绘制
        /// </summary>
        WINDOWS_CREATE_DRAW = 1,


        /// <summary>
        /// 移动
        /// </summary>
        WINDOWS_CREATE_MOVE = 3,

        /// <summary>
        /// Takes the value 4 implicitly, following MOVE = 3; inserting a member before it changes
        /// its number.
        /// </summary>
        WINDOWS_CREATE_MOVE_Point,

        /// <summary>
        /// Explicitly 2, so the numeric order differs from the declaration order.
        /// </summary>
        WINDOWS_CREATE_OPERATE = 2,
    }

    /// <summary>
    /// 窗类型
    /// </summary>
    public enum WINDOW_TYPE
    { 
        /// <summary>
        /// 推拉窗
        /// </summary>
        PUSH_WINDOW = 1,
        /// <summary>
        /// Values continue from PUSH_WINDOW = 1, so ARC_WINDOW is 2 through ROTATE_WINDOW at 6.
        /// </summary>
        ARC_WINDOW,
        FRENCH_WINDOW,
        FLOAT_WINDOW,
        CASEMENT_WINDOW,
        ROTATE_WINDOW
    };

}
