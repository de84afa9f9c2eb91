/*
 * Declares the chart's track object and a request list that starts with one empty request.
 */
using System.Collections.Generic;
using PublicLib;

namespace CalroVel.Engine.GoldTrade.View.NTControl
{
    public partial class 多品种走势图Control
    {
        private readonly List<UpdateRequst> reqTrack = new List<UpdateRequst> { new UpdateRequst() };

        private readonly ChartTrack Track = new ChartTrack();
    }
}
