/*
 * Runs a periodic servant that starts now and rests 60 seconds after each run completes. Each
 * Serve counts the call and tries to send statistics when a send is due. It backs off by 15 runs
 * after a failed send. During the first ten local minutes of every even hour, it also cleans up
 * statistics. ReportFlagEventArgs carries a bool that can be changed after construction.
 */
using System;
using JalraNia.RemoteCommunication;
using LorvaRex.Layout.Resources;
using Utils;
using Utils.Chronic;

sealed class StatisticsMaintenanceServant : ChronServant {
  readonly LorvaRex.TransferTasksManagement.TransferGrouping.TransferTaskManagerStatistics statistics;
  long serveCount;
  long nextStatisticsServe;
  IEventServerClient eventServerClient;
  public StatisticsMaintenanceServant(LorvaRex.TransferTasksManagement.TransferGrouping.TransferTaskManagerStatistics taskManagerStatistics)
    : base(DateTime.UtcNow, TimeSpan.FromSeconds(60), ChronType.SERVER,
           ServantRestDelayStrategy.FROM_COMPLETION_DATETIME,
           Resources.LR_TRANSFER_TASKS_MANAGER_STATISTICS_SERVANT_NAME) {
    if (taskManagerStatistics == null) {
      throw new ArgumentNullException(Resources.LR_PARAMETER_TASK_MANAGER_STATISTICS);
    }
    statistics = taskManagerStatistics;
  }
  public IEventServerClient GetEventServerClient() {
    return eventServerClient;
  }
  public void SetEventServerClient(IEventServerClient client) {
    eventServerClient = client;
  }
  public override void Serve() {
    serveCount++;
    // nextStatisticsServe starts at 0, so the very first call tries to send.
    if (nextStatisticsServe <= serveCount) {
      var sent = statistics.TrySendStatistics();
      if (sent) {
        nextStatisticsServe = serveCount + 1;
      } else {
        // For example, a failed send on serve 5 sets the next attempt to serve 20, roughly 15
        // minutes later with 60-second rests.
        nextStatisticsServe = serveCount + 15;
      }
    }
    var now = DateTime.Now;
    // At 14:05 cleanup runs, but at 15:05 it does not. With 60-second rests, cleanup can run
    // several times within one ten-minute window.
    if (now.Hour % 2 == 0) {
      if (DateTime.Now.Minute < 10) {
        statistics.CleanUpStatistics();
      }
    }
  }
}

sealed class ReportFlagEventArgs : EventArgs {
  bool flag;
  public ReportFlagEventArgs(bool flag) {
    this.flag = flag;
  }
  public bool GetFlag() {
    return flag;
  }
  public void SetFlag(bool value) {
    flag = value;
  }
}
