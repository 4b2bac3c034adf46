/*
 * Drives a device firmware update. The constructor builds a table of update procedures, an
 * InitProtocol overload builds the serial, TCP or UDP channel, and DeviceAutoUpdate picks the
 * procedure that matches the device type and runs it over that channel. The steps run in a fixed
 * order: wire the log and progress callbacks, attach the channel, load the data file, handshake,
 * check model and version, then download. The first failure is logged and ends the run with false.
 * Callers construct the object, call InitProtocol, run DeviceAutoUpdate, then call StopUpdate,
 * which disconnects and puts the PC network settings back.
 */
using System;
using System.Collections.Generic;
using MelteTor.UpdateProgress.PLCUpdate;
using MelteTor.UpdateProgress.ServoUpdate;
using MelteTor.UpdateProgress.LogisticsDriverUpdate;
using MelteTor.Communication;
using MelteTor.UpdateProgress.StepDriverUpdate;
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.UpdateProgress.VFDUpdate.EtherCAT;
using MelteTor.UpdateProgress.ServoMotorUpdate;
using MelteTor.UpdateProgress.VFDUpdate.CANopen;
using MelteTor.UpdateProgress.ServoPanelUpdate;
using MelteTor.UpdateProgress.VFDUpdate.VFD;
using MelteTor.UpdateProgress.AllInOneServoUpdate;

namespace MelteTor.UpdateProgress
{
    class MainProgress
    {
        ICommProtocol _protocol;
        /// <summary>
        /// Static, so every instance shares it, and each new MainProgress replaces it;
        /// TryGetProgress reads it and finds nothing until a constructor has run.
        /// </summary>
        static List<IUpdateProgress> _progressLst;
        Action<string> _showLog;
        Action<int> _setPgValueMax;
        Action<int> _reportPgValue;


        /// <summary>
        /// The three callbacks are kept and handed to the chosen procedure in DeviceAutoUpdate; the
        /// error and info helpers there skip logging when showLog is null.
        /// </summary>
        internal MainProgress(Action<string> showLog, Action<int> setPgValueMax, Action<int> reportPgValue)
        {
            _progressLst = new List<IUpdateProgress>()
            {
                new ServoUpdateProgress(),
                new PLCUpdateProgress(),
                new LDUpdataProgress(),
                new SDUpdateProgress(),
                new VFDEtherCATProgress(),
                new ServoMotorUpdateProgress(),
                new VFDCANopenProgress(),
                new ServoPanelUpdateProgress(),
                new VFDUpdate.VFD.VFDProgress(),
                new AllInOneServoUpdateProgress()
            };
            _showLog = showLog;
            _setPgValueMax = setPgValueMax;
            _reportPgValue = reportPgValue;
        }

        internal void InitProtocol(string portName, int baudRate,E_ProgressType type)
        {
            _protocol = new CommProtocol_DoNetSerialPort(portName, baudRate,type);
        }

        internal void InitProtocol(string ip, E_ProgressType type)
        {
            // LD devices get TCP with no change to the PC network; every other type gets UDP after
            // the PC adapter is moved onto the device's subnet.
            if (type == E_ProgressType.LD)
                _protocol = new CommProtocol_EtherNet_TCP(ip);
            else
            {
                string devIp, netmask;
                NetWorkSetting.GetIpInSameNetworkSegment(ip, false, out devIp, out netmask);
                // The switch, with its start and end log lines, only happens when NetWorkSetting
                // has already recorded an address and the device is outside that subnet; otherwise
                // the call returns false and the PC is left as it is.
                NetWorkSetting.SetNetWorkConfig(devIp,netmask,()=>{ _showLog(Common.UpdateNotify.StartSetIP); },()=> { _showLog(Common.UpdateNotify.EndSetIP); });
                _protocol = new CommProtocol_EtherNet_UDP(ip);
                
            }
        }

       
        /// <summary>
        /// Returns true only when every step returned NoErr; it uses the channel built by
        /// InitProtocol, so that call must come first.
        /// </summary>
        internal bool DeviceAutoUpdate(string dataFile,E_CommMode commMode, E_ProgressType type)
        {
            Action<UpdateErr> errAct = (err) => { if (_showLog != null) _showLog(MultiLanguage.ErrString(err)); };
            Common.Action<UpdateErr, string> errExAct = (err, detailInfo) => { if (_showLog != null) _showLog(string.Format("{0}：{1}", MultiLanguage.ErrString(err), detailInfo)); };
            Action<string> infoAct = (info) => { if (_showLog != null) _showLog(info); };

            try
            {
                IUpdateProgress progress;
                if (!TryGetProgress(type, out progress))
                {
                    errAct(UpdateErr.UnSupportFileType);
                    return false;
                }
                // The procedure instance lives in the static list, so these callbacks replace any
                // set by an earlier run.
                progress.InitLogFuc(_showLog,_setPgValueMax,_reportPgValue);

                infoAct(UpdateNotify.CommSet);
                // A false from SetProtocol is reported as a port-open error whether the channel is
                // serial or network.
                if (!progress.SetProtocol(_protocol, commMode))
                {
                    errAct(UpdateErr.FailToOpenComPort);
                    return false;
                }
                infoAct(UpdateNotify.CommSuccess);

                infoAct(UpdateNotify.LoadDataFile);
                UpdateErr err = progress.LoadDataFile(dataFile);
                if (err != UpdateErr.NoErr)
                {
                    errAct(err);
                    return false;
                }
                infoAct(UpdateNotify.LoadSuccess);

                infoAct(UpdateNotify.ShakeHands);
             
                err = progress.ShakeHands();
                if (err != UpdateErr.NoErr)
                {
                    errAct(err);
                    return false;
                }
                infoAct(UpdateNotify.ConnectSuccess);

                infoAct(UpdateNotify.CheckModelVersionInfo);
                string detailInfo;
                // Only this step's failure carries detail text, which errExAct appends after the
                // localized error.
                err = progress.CheckModelVersionInfo(out detailInfo);
                if (err != UpdateErr.NoErr)
                {
                    errExAct(err, detailInfo);
                    return false;
                }
                infoAct(UpdateNotify.CheckSuccess);
                
                
                // No notice is logged before the download, and on success the channel is left
                // open; StopUpdate is what disconnects it.
                err = progress.DownloadData();
                if (err != UpdateErr.NoErr)
                {
                    errAct(err);
                    return false;
                }
                
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the step failures, an exception disconnects here and logs the raw
                // exception message instead of a localized error.
                _protocol.DisConnect();
                infoAct(ex.Message);

                return false;
            }
        }
        static bool TryGetProgress(E_ProgressType progressType, out IUpdateProgress progress)
        {
            // Takes the first entry whose progressType matches; null, and so false, when no
            // procedure handles the type.
            progress = _progressLst.Find(p => p.progressType == progressType);
            return progress != null;
        }

        internal void StopUpdate(E_ProgressType type)
        {
            // Disconnects before the type-specific cleanup. For LD the boot quit is sent
            // afterwards, and only when the protocol is the TCP one. The PC network
            // configuration is restored last, for every type.
            _protocol.DisConnect();
            if (type == E_ProgressType.LD)
            {
                CommProtocol_EtherNet_TCP tcpProtocol = _protocol as CommProtocol_EtherNet_TCP;
                    if (tcpProtocol != null)
                {
                    tcpProtocol.QuitBoot();
                }
            }
            else if (type == E_ProgressType.PLC)
            {
                // For PLC the app's configured local and remote addresses are reset to fixed
                // values before the network is restored.
                Appconfig.LocalIP = "192.168.6.2";
                Appconfig.RemoteIP = "192.168.6.6";
            }
            NetWorkSetting.RecoverNetWorkConfig();
        }
    }
}
