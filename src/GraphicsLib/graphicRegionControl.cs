/*
 * Declares a controller for the display regions of a graphicView, plus a status record for each
 * region. The controller is built with its parent view. It offers index-based calls for regions,
 * indicator names, show ranges, cursors, auction lines and mouse actions. As written, its getters
 * return fixed values (null, zero or true) and its setters change no state. Callers therefore
 * cannot rely on a round trip such as setIndiNames followed by getRegionIndiNames.
 * graphicRegionStatus holds each region's display flags, data lines, tag map and value range as
 * fields. Its accessor methods and properties likewise return fixed values without reading those
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PublicLib;

namespace GraphicsLib
{
    public partial class graphicRegionControl
    {
        private List<graphicRegionView>       _list_region;              //区域显示队列
        private graphicView                   _parent;

        /// <summary>
        /// Construction records only the parent view reference; nothing else is set up here.
        /// </summary>
        public graphicRegionControl(graphicView parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Returns null for every index, including out-of-range ones, so a caller must null-check
        /// the result before using it.
        /// </summary>
        public graphicRegionStatus getRegionStatus(int index)
        {
            return null;
        }

        //设置显示的区域
        public void setRegionViewList(List<graphicRegionView> list)
        {
        }

        //获得区域
        public graphicRegionView getRegionView(int inIndex)
        {
            // Returns null for any index, whatever views were passed to setRegionViewList.
            return null;
        }
        //设置是否显示交叉鼠标
        public void setCrossCursor(bool show)
        {
        }

        public bool getCrossCursor()
        {
            // Reports the cross cursor as shown, whatever was last passed to setCrossCursor.
            return true;
        }

        public void setShowRange(int beginIndex, int endIndex, int totalLength)
        {
        }

        public void setShowRange(int beginIndex, int endIndex)
        {
        }

        public bool moveCursor(int step, out int useCursorIndex)
        {
            // useCursorIndex is set to 0 whatever step is passed. For example, a step of 5 still
            // yields index 0 and a return of true.
            useCursorIndex = 0;
            return true;
        }

        //缩放
        public bool scaleRange(bool isUp)
        {
            // Reports success for both zoom directions without changing any range.
            return true;
        }

        public void setGfx(Graphics gfx, Graphics gfxLines)
        {}

        public void clearRegionData()
        {
        }

        //设置显示曲线
        public int setShowLines(int index, List<outputLines> lines)
        {
            // Returns 0 for any region index and line list; the lines are not kept, so
            // getShowLines on the status cannot return them.
            return 0;
        }

        public int getRegionCount()
        {
            // Reports zero regions, so a loop bounded by this count runs no iterations.
            return 0;
        }


        public void setScrollShow(int index, bool show)
        {
        }

        //获得所有的区域中的技术指标的名字
        public List<string> getAllIndiNames()
        {
            return null;
        }

        public List<string> getRegionIndiNames(int index)
        {
            return null;
        }

        public void addIndiName(int index, string name)
        {
        }

        public void setIndiNames(int index, List<string> names)
        {
        }

        public void removeIndiName(int index, string name)
        {
        }

        public void clearIndiName(int index)
        {
        }

        public void SetQnow(Q_NowBase inNowBase, Q_NowCompute inNowCoumpute)
        {
        }

        public void LoadConfig()
        {
        }

        public int ChangeRegionCount(int inCount, System.Xml.XmlNode inXmlNode)
        {
            // Returns 0 and does not read the requested count or the XML configuration node.
            return 0;
        }

        public int ChangeRegionCount(int inCount, System.Xml.XmlNode inXmlNode, bool IsIndexOrBk)
        {
            return 0;

        }

        /// <summary>
        /// Returns 0 for any region index and configuration node, whatever IsIndexOrBk is.
        /// </summary>
        public int ChangeRegionCountIndex(int iIndex, System.Xml.XmlNode inXmlNode, bool IsIndexOrBk)
        {

            return 0;
        }

        //暂时不用
        public void setFixedDisplayDistance(int distance)
        {
        }


        public void setRegionCentralValue(int index, float value)
{ 
}

        public void setRegionGridType(int index, regionGridType type)
        {
        }

        public void setStockInfo()
        {
        }

        public void SetAssistGridTip(bool inBool)
        {}

        public float getPointDistance()
        {
            // Point spacing is reported as 0f.
            return 0f;
        }

        public void setStatusEnlarged(int index, bool value)
        {
        }

        public bool getStatusEnlarged(int index)
        {
            // Reports every region as enlarged, whatever the index and any earlier
            // setStatusEnlarged call.
            return true;
        }

        public void setTagDic(int index, Dictionary<int, INFO_TAG> tagDic)
        {}

        public void setMouseHitAction(MouseHoverAction action)
        {
        }

        public void setMouseMoveAction(MouseMoveAction action)
        {
        }

        public void setMouseDBClickAction(MouseDoubleClickAction action)
        {
        }

        public void setUserObj(Object obj)
        {}

        public void setDateCoordType(coordType type)
        {}

        //是否显示功能按钮
        public void showButtons(bool show)
        {
        }

        //是否显示十字光标
        public void ShowCursor(bool show)
        {}

        public void showHistoryMinutes(int hisDayCount, int numPerday)
        {}

        public void setRegionButtons(int index, ShowButton buttons)
        {}

        public void setAuctionShow(bool show, int auctionCount)
        {
        }

        public void setAuctionShow2(bool show, int auctionCount)
        {
        }

        public void setAutionData(outputLines data)
        {}

        public void setRegionTitleText(int index, string title)
        {
        }

        public void setMaxMinValue(int index, float maxValue, float minValue)
        {
        }

        //删除多余的Region
        public void RemovRegion(int iCount)
        {
        }
    }

    public class graphicRegionStatus
    {
        public bool					_assistGridTip;			      //辅助网格的显示
        public bool					_showScrollBar;			     //滚动条显示
        public bool					_enlarged;				         //放大区域
        public int					_dataCountPerBlock;		         //每块占用的区域0.5~1.5，分段显示的块宽
        public int					_blockCount;			           //分段显示块数0(5,0.5,1)，1(10,2,1.5)，2(30,15,1.5)，3(60,30,1.5)，4(60,60,1.5)
        public bool					_showAuction;    		         //集合竞价
        public bool                _notShowStockName;              //不显示名字
        public bool                 _showIndiDataOrNowData;         //显示指标的数据
        public Q_NowBase?           _qNowBase;                      //当前报价数据
        public Q_NowCompute?        _qNowCompute;                   //当前比较数据
        public bool                 _onlyShowKLine;                 //只显示K线
        public int                  _auctionCount;
        public ShowButton           _showButtons;             //按钮
        public regionGridType       _gType;                    //大小网格
        /// <summary>
        /// Has no access modifier, so unlike the public fields around it, it is private to
        /// graphicRegionStatus.
        /// </summary>
        bool _dynamicEveryDay;      //动态网格.每一个交易日的网格不一样
        public List<string>         _indiNames;         //显示的指标名字列表
        public List<outputLines>    _linesList;         //当前正在显示的指标曲线
        public outputLines          _auctionLines;      //集合竞价线
        public Dictionary<int, INFO_TAG> _tagDic;		   //这个主要是用于分钟界面的成交量的显示，key_Value pair
        public regionValueStatus    _vStatus;           //区域的最大值最小值的状态
        public Q_Index              _index;             //指标数据
        public String               _strFromat;
        public String _Cycle;

        /// <summary>
        /// The body is empty, so every field, including the lists and the tag dictionary, keeps its
        /// current value.
        /// </summary>
        public void reset()
        { }

        /// <summary>
        /// The setter discards its value and the getter returns true, so the cross cursor reads as
        /// drawn for any region.
        /// </summary>
        public bool IsDrawCrossCursor
        {
            set { }
            get { return true; }
        }

        public regionValueStatus ValueStatus
        {
            // The getter yields null and neither accessor touches _vStatus.
            get { return null; }
            set { }
        }

        public bool ShowScrollBar
        {
            // Writes are discarded and reads return true without consulting _showScrollBar.
            set { }
            get { return true; }
        }

        //检查显示的数据是否合法，如果没有指标，也是不合法的
        public bool checkDataValid()
        {
            // Returns true without inspecting the lines or the indicator names.
            return true;
        }

        public int getDataLength()
    { 
            // Reports a data length of 0 whatever _linesList holds.
            return 0;
        }

        public List<outputLines> getShowLines()
        {
            return null;
        }

        public void setShowLines(List<outputLines> lines)
        {
        }

        //chart_tag
        public void setTagDic(Dictionary<int, INFO_TAG> tagDic)
        {
        }

        public Dictionary<int, INFO_TAG> getTagDic()
        {
            // Returns null rather than the _tagDic field.
            return null;
        }

        public void setShowRange(int beginIndex, int endIndex)
        {
        }

        public void setShowRange(int beginIndex, int endIndex, int maxIndex)
        {
        }

        public void getShowRange(out int beginIndex, out int endIndex)
        {
            // Both out parameters are set to 0, so the range reads as starting and ending at index
            // 0 even after setShowRange.
            beginIndex = endIndex = 0;
        }

        public List<string> getIndiNames()
        {
            // Returns null rather than the _indiNames list.
            return null;
        }

        public void addIndiName(string name)
    {
        }

        public void removeIndiName(string name)
        {
        }

        public void clearIndiName()
        {

        }
    }
}
