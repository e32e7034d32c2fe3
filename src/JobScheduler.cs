/*
 * Starts the default Quartz scheduler and schedules CallCenterJob on a trigger that fires at once
 * and then every ten seconds without end. The blocking .Result and .Wait() calls make Start return
 * only after the job has been registered.
 */
using Quartz;
using Quartz.Impl;

namespace CallCenterSchedular
{
    public class JobScheduler
    {

        public static void Start()
        {
            IScheduler scheduler = StdSchedulerFactory.GetDefaultScheduler().Result;
            scheduler.Start().Wait();

            IJobDetail job = JobBuilder.Create<CallCenterJob>().Build();
            ITrigger trigger = TriggerBuilder.Create()
              .WithIdentity("trigger1", "group1")
              .StartNow()
              .WithSimpleSchedule(x => x
                                .WithIntervalInSeconds(10)                   
              .RepeatForever())
               .Build();

            scheduler.ScheduleJob(job, trigger).Wait();

        }

    }
}
