/*
 * Holds the license quota and expiry returned with a logon, and tells whether the expiry timestamp
 * has passed on the local clock; equality compares every quota, code and parent field.
 */
using System;

namespace CommonRegister.Models.HttpJsons
{
    public partial class LogonAuthData
    {
        /// <summary>
        /// Seconds since the Unix epoch; 0 means IsExpired never reports expired.
        /// </summary>
        public ulong expire_time { get; set; }
        // 客户端数量
        public int pcs { get; set; }
        // 已添加客户端数量
        public int used_pcs { get; set; }
        // 客户端总数量
        public int total_pcs { get; set; }
        // 设备数量
        public int devices { get; set; }
        // 已添加设备数量
        public int used_devices { get; set; }
        // 设备总数量
        public int total_devices { get; set; }
        public string kit_reg_code { get; set; }
        public string parent_pid { get; set; }
        public bool IsExpired
        {
            get
            {
                if (expire_time == 0)
                {
                    return false;
                }
                // The epoch is moved into local time so it can be compared with DateTime.Now; e.g.
                // 86400 gives one day after the epoch, long past, so true.
                DateTime origin = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                DateTime expire = origin.AddSeconds(this.expire_time);
                return DateTime.Now > expire;
            }
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The runtime types must match exactly, so a derived instance never equals a base one.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            if (!(obj is LogonAuthData that))
            {
                return base.Equals(obj);
            }
            // String fields compare by value with ==, so two nulls count as equal.
            return this.expire_time == that.expire_time &&
                this.pcs == that.pcs &&
                this.used_pcs == that.used_pcs &&
                this.total_pcs == that.total_pcs &&
                this.devices == that.devices &&
                this.used_devices == that.used_devices &&
                this.total_devices == that.total_devices &&
                this.parent_pid == that.parent_pid &&
                this.kit_reg_code == that.kit_reg_code;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// DefaultValue runs on every construction, before any caller assigns properties.
        /// </summary>
        public LogonAuthData()
        {
            DefaultValue();
        }
    }
}
