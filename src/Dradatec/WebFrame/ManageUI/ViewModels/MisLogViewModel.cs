using System.Collections.Generic;
using Dradatec.Information;
using Dradatec.Information.Entitys;
using Dradatec.Information.WebBasics;
using Dradatec.WebFrame.Common;

namespace Dradatec.WebFrame.ManageUI.ViewModels
{
    public class MisLogViewModel : PagingViewInfo
    {
        public string DatBegin
        {
            get;
            set;
        }

        public string DatEnd
        {
            get;
            set;
        }

        public string Oper
        {
            get;
            set;
        }

        public List<MisLogEntity> LogList
        {
            get;
            set;
        }
    }
}
