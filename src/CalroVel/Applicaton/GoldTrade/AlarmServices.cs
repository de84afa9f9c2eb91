/*
 * Price alarms live in one shared set owned by the Config singleton, and every service here works
 * on that same set, always locking its SyncRoot first. AlarmService only looks up and removes
 * alarms in memory. LocalAlarmService fills the set from alarms.xml in the configuration folder
 * and writes the set back to that file after each removal. Its Load must run before lookups can
 * find local alarms. DelayAlarmService keeps snoozed alarms in its own list, apart from the set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CalroVel.Domain.GoldTrade;
using CalroVel.Domain.GoldTrade.State;
using CalroVel.Engine.GoldTrade.View.NTForm.Alarm;
using PublicLib;

namespace CalroVel.Applicaton.GoldTrade
{
    public interface IAlarmService
    {
        Alarm FindOne(int id);

        void Remove(Alarm alarm);
    }

    /// <summary>
    /// 服务器上的预警：没有服务器时和本地预警一样在共用集合中，不写文件
    /// </summary>
    public class AlarmService : IAlarmService
    {
        private static readonly AlarmService instance = new AlarmService();

        public static AlarmService GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the first alarm with a matching Id, or null when none has it.
        /// </summary>
        public Alarm FindOne(int id)
        {
            HashedSet set = Config.GetInstance().getgoldAlarmList();
            lock (set.SyncRoot)
                return set.FirstOrDefault(a => a.Id == id);
        }

        public void Remove(Alarm alarm)
        {
            HashedSet set = Config.GetInstance().getgoldAlarmList();
            lock (set.SyncRoot)
                set.Remove(alarm);
        }
    }

    /// <summary>
    /// 本地预警：配置文件夹的 alarms.xml，读入共用的预警集合
    /// </summary>
    public class LocalAlarmService : IAlarmService
    {
        private static readonly LocalAlarmService instance = new LocalAlarmService();

        public static string FilePath
        {
            get { return System.IO.Path.Combine(文件夹位置配置.配置文件夹, "alarms.xml"); }
        }

        public static LocalAlarmService GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 读入文件中的预警，放入共用集合
        /// </summary>
        public void Load()
        {
            // The set is cleared before the file check, so a missing file leaves it empty. A bad
            // Id or an unknown Condition name makes Parse throw after the set has been cleared and
            // partly refilled.
            HashedSet set = Config.GetInstance().getgoldAlarmList();
            lock (set.SyncRoot)
            {
                set.Clear();
                if (!File.Exists(FilePath))
                    return;
                XmlDocument doc = new XmlDocument();
                doc.Load(FilePath);
                // Each child element becomes one alarm, and its Type is always set to a single
                // 弹出窗口 entry, because Type is not stored in the file.
                foreach (XmlElement node in doc.DocumentElement.ChildNodes)
                    set.Add(new Alarm
                    {
                        Id = int.Parse(node.GetAttribute("Id")), Code = node.GetAttribute("Code"), Num = node.GetAttribute("Num"), Unit = node.GetAttribute("Unit"),
                        Condition = (AlarmCondition)Enum.Parse(typeof(AlarmCondition), node.GetAttribute("Condition")),
                        Type = new[] { AlarmType.弹出窗口 },
                    });
            }
        }

        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Alarms");
            doc.AppendChild(root);
            // Only the in-memory set is written, so the file is fully replaced by the set's
            // current contents. The lock is held while the set is read, and the file is written
            // after the lock is released.
            HashedSet set = Config.GetInstance().getgoldAlarmList();
            lock (set.SyncRoot)
                foreach (Alarm alarm in set)
                {
                    XmlElement node = doc.CreateElement("Alarm");
                    node.SetAttribute("Id", alarm.Id.ToString());
                    node.SetAttribute("Code", alarm.Code);
                    node.SetAttribute("Condition", alarm.Condition.ToString());
                    node.SetAttribute("Num", alarm.Num);
                    // A null Unit is written as an empty attribute, so after a Load the Unit comes
                    // back as an empty string instead of null.
                    node.SetAttribute("Unit", alarm.Unit ?? "");
                    root.AppendChild(node);
                }
            doc.Save(FilePath);
        }

        public Alarm FindOne(int id)
        {
            // Both services share the Config set, so the in-memory lookup already finds local
            // alarms once Load has run.
            return AlarmService.GetInstance().FindOne(id);
        }

        /// <summary>
        /// 从集合和文件中删除
        /// </summary>
        public void Remove(Alarm alarm)
        {
            AlarmService.GetInstance().Remove(alarm);
            // The file is rewritten from whatever is left in the set, so other alarms removed
            // earlier through AlarmService also disappear from the file.
            Save();
        }
    }

    /// <summary>
    /// 稍后提醒的预警
    /// </summary>
    public class DelayAlarmService
    {
        private static readonly DelayAlarmService instance = new DelayAlarmService();
        public readonly List<DelayAlarm> Alarms = new List<DelayAlarm>();

        public static DelayAlarmService GetInstance()
        {
            return instance;
        }

        public void Save(DelayAlarm alarm)
        {
            // Adds lock on the public list, so code that reads Alarms should lock it too.
            lock (Alarms)
                Alarms.Add(alarm);
        }
    }

    /// <summary>
    /// 预警的共用数据：预警集合、线程标志和当前产品代码
    /// </summary>
    public class Config
    {
        private static readonly Config instance = new Config();
        private readonly HashedSet goldAlarmList = new HashedSet();

        public static string ProductCode = "";

        public static Config GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Returns the same instance on every call. This is the set that the alarm services and the
        /// alarm thread share.
        /// </summary>
        public HashedSet getgoldAlarmList()
        {
            return goldAlarmList;
        }

        /// <summary>线程标志对应的线程号，即标志本身</summary>
        public static int GetThreadFlag(int flag)
        {
            // Returns its argument unchanged.
            return flag;
        }
    }
}
