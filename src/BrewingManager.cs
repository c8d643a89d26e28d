/*
 * Runs the one active beer batch through its brewing steps, from queuing a recipe to the
 * end-of-batch payout. BrewRecipe, or EnqueueBatch followed by ProcessBrewQueue, creates the
 * batch. ResumeBrewing makes it currentBatch and splits its length into four step times. Update,
 * called each frame, checks progress and calls FinishCurrentState when a step is done and
 * currentWorkerInPlace is set. Progress is the batch's workedTime measured against those step
 * times, so SetJobTimes must run for a batch before its progress or state is read.
 */
using System.Linq;
using UnityEngine;
using Talbedex;
using MetaFiz;

public class BrewingManager
{
	public MetaBeerBatch currentBatch;
	/// <summary>
	/// Must be true, along with IsStepFinished, for Update to finish a step; it is cleared when a
	/// batch completes and is not set anywhere in this class.
	/// </summary>
	public bool currentWorkerInPlace;

	/// <summary>
	/// Reset to false for every new batch in BrewRecipe.
	/// </summary>
	public bool miceTipShownThisBatch;

	/// <summary>
	/// Counts brews in which all four staff kept their previous jobs while the sissy fuss event was
	/// hidden and enabled; nothing in this class resets it, so it lasts as long as the singleton.
	/// </summary>
	private int _numTimesSameJobsAssignedThisSession = 0;
	
	/// <summary>
	/// Shared instance; the private constructor leaves creation to Singleton&lt;BrewingManager&gt;.
	/// </summary>
	public static BrewingManager Instance { get { return Singleton<BrewingManager>.Instance; } }
	private BrewingManager() {}
	
	/// <summary>
	/// Step lengths in the same units as workedTime, filled by SetJobTimes; they are held once
	/// rather than per batch, so they describe whichever batch last went through ResumeBrewing.
	/// </summary>
	public float cleanTime;
	public float mashBoilTime;
	public float fermentTime;
	public float packageTime;

	/// <summary>
	/// After SetJobTimes this equals the batch's totalMonths, since the four steps take 1, 2, 2 and
	/// 1 sixths of it.
	/// </summary>
	public float TotalTime { get { return cleanTime + mashBoilTime + fermentTime + packageTime; } }

	public float GetOverallProgress(MetaBeerBatch b)
	{
		// Guards against dividing by zero before SetJobTimes has run; the result is then clamped
		// to 0..1.
		if (Mathf.Approximately(TotalTime, 0)) { return 0; }
		return Mathf.Clamp01(b.workedTime / TotalTime);
	}

	/// <summary>
	/// Fraction of the current step done, found by subtracting the earlier steps' times from
	/// workedTime. With times 2, 4, 4, 2, a workedTime of 5 in MashingBoiling gives (5 - 2) / 4 =
	/// 0.75. It is not clamped, so it can pass 1, and states other than the four working steps give
	/// 0.
	/// </summary>
	public float GetStepProgress(MetaBeerBatch b)
	{
		switch (b.state)
		{
		case EBatchState.Cleaning:			return b.workedTime / cleanTime;
		case EBatchState.MashingBoiling:	return (b.workedTime - cleanTime) / mashBoilTime;
		case EBatchState.Fermenting:		return (b.workedTime - cleanTime - mashBoilTime) / fermentTime;
		case EBatchState.Packaging:			return (b.workedTime - cleanTime - mashBoilTime - fermentTime) / packageTime;
		}
		
		return 0;
	}

	/// <summary>
	/// Sends the worker of the current step and of every later step to their stations. The chained
	/// &lt;= tests rely on step values rising from Cleaning to Packaging, so a Fermenting batch
	/// moves only the fermenter and the packager.
	/// </summary>
	public void SendWorkersToStations(MetaBeerBatch b, bool instantly)
	{
		int state = (int)b.state;
		
		if (state <= (int)EBatchState.Packaging)
		{
			FizMain.GetCharacter(b.GetPackager().metaEmployeeId).GoToWork(EWorkStation.Packaging, instantly);
		}
		
		if (state <= (int)EBatchState.Fermenting)
		{
			FizMain.GetCharacter(b.GetFermenter().metaEmployeeId).GoToWork(EWorkStation.Fermenting, instantly);
		}
		
		if (state <= (int)EBatchState.MashingBoiling)
		{
			// A mash-boil step past halfway resumes at Boiling; any other case starts at Mashing,
			// matching the halfway switch in Update.
			FizMain.GetCharacter(b.GetMasherBoiler().metaEmployeeId).GoToWork(b.state == EBatchState.MashingBoiling && GetStepProgress(b) > 0.5f ? EWorkStation.Boiling : EWorkStation.Mashing, instantly);
		}
		
		if (state <= (int)EBatchState.Cleaning)
		{
			FizMain.GetCharacter(b.GetCleaner().metaEmployeeId).GoToWork(EWorkStation.Cleaning, instantly);
		}
	}

	/// <summary>
	/// WaitingToBegin ends once the cleaner's controller reports inPlace, the prompt state ends at
	/// once, and working steps end when step progress reaches 1.
	/// </summary>
	public bool IsStepFinished(MetaBeerBatch b)
	{
		if (b.state == EBatchState.WaitingToBegin) { return FizMain.GetCharacter(b.GetCleaner().metaEmployeeId).controller.inPlace; }
		if (b.state == EBatchState.PromptForAction) { return true; }
		return GetStepProgress(b) >= 1;
	}

    /// <summary>
    /// Derives the step from workedTime alone and leaves WaitingToBegin untouched. With times 2, 4,
    /// 4, 2, a workedTime of 5 is below 2 + 4 and gives MashingBoiling; 12 or more gives
    /// PromptForAction.
    /// </summary>
    public EBatchState CalculateState(MetaBeerBatch b)
    {
        EBatchState state = b.state;
        if (state == EBatchState.WaitingToBegin) { return state; }

        if (b.workedTime < cleanTime) { state = EBatchState.Cleaning; }
        else if (b.workedTime < cleanTime + mashBoilTime) { state = EBatchState.MashingBoiling; }
        else if (b.workedTime < cleanTime + mashBoilTime + fermentTime) { state = EBatchState.Fermenting; }
        else if (b.workedTime < cleanTime + mashBoilTime + fermentTime + packageTime) { state = EBatchState.Packaging; }
        else if (b.workedTime >= cleanTime + mashBoilTime + fermentTime + packageTime) { state = EBatchState.PromptForAction; }

        return state;
    }

	/// <summary>
	/// Splits totalMonths in 1:2:2:1 parts, so 12 months gives cleaning 2, mash-boil 4, fermenting
	/// 4 and packaging 2. It writes the shared step times and so replaces any other batch's values.
	/// </summary>
	public void SetJobTimes(MetaBeerBatch b)
	{
		float totalTime = b.totalMonths / 6f;
		cleanTime = totalTime;
		mashBoilTime = totalTime * 2;
		fermentTime = totalTime * 2;
		packageTime = totalTime;
	}

	/// <summary>
	/// Only one batch can be queued. If one is already present, a modal asks to replace it: Replace
	/// clears the queue and calls this method again, which then takes the normal path and calls
	/// onEnqueue. Cancel leaves the queue unchanged and never calls onEnqueue.
	/// </summary>
	public void EnqueueBatch(MetaBeerBatch batch, System.Action onEnqueue)
	{
		//if the user has a queued batch already
        if (FizMain.User.queuedBatch != null)
        {
            //if so, enable a modal confirming that they want to replace the queued batch
            var mb = new ModalBase();
            mb.PrefabGo.name = "ReplaceQueuedBatchModal";
            mb.AddButton("Replace", delegate(GameObject GameObject)
            {
                mb.Hide();
                FizMain.User.queuedBatch = null;
                EnqueueBatch(batch, onEnqueue);
            });
            mb.AddButton("Cancel", (GameObject GameObject)=>{ mb.Hide(); });
            mb.SetDimensions(800, 500);
            mb.SetText("Batch Already Queued", "You can only queue 1 batch at a time, and you already have a batch of "
                                               + FizMain.User.queuedBatch.GetRecipe().Name + " queued to brew next.\n\nWould you like to replace the queued batch with this one?", true);
            mb.DestroyOnHide = true;
            mb.Show();
            return;
        }

		// The queue keeps a new batch filled by CopyFrom rather than the caller's instance, then
		// marks the player data dirty and asks for a save.
		var queuedBatch = new MetaBeerBatch();
        queuedBatch.CopyFrom(batch);
        FizMain.User.queuedBatch = queuedBatch;
        MetaPlayerManager.Instance.Dirty = true;
        SaveManager.Instance.SaveWhenAppropriate();

        NotificationBanner.Instance.Show(queuedBatch.GetRecipe().Name + " enqueued to brew next.", ()=>
        {
            //in case this is called from the new item holding area banner, in which case they need to be taken to the store room
            if (MetaBeerBatchManager.HoldingAreaBatch != null)
            {
                UIManager.Instance.ChangeMenu(MenuBaseSingleton<StorageMenu>.Instance);
            }
        });

        if (onEnqueue != null) { onEnqueue.Invoke(); }
	}

	/// <summary>
	/// Starts the queued batch only while no batch is brewing and the holding area is empty, then
	/// clears the queue.
	/// </summary>
	public void ProcessBrewQueue()
	{
		//if the user has any queued batches, and we're not trying to brew one right now, go ahead and start brewing the next one
		if (FizMain.User.queuedBatch != null && MetaBeerBatchManager.HoldingAreaBatch == null && Instance.currentBatch == null)
		{
			NotificationBanner.Instance.Show("Brewing queued batch of " + FizMain.User.queuedBatch.GetRecipe().Name + ".");
			Instance.BrewRecipe(FizMain.User.queuedBatch);
			FizMain.User.queuedBatch = null;
		}
	}
		
	/// <summary>
	/// Builds a fresh batch from reviewBatch, which supplies only the name, recipe, staff and craft
	/// values, and makes it currentBatch.
	/// </summary>
	public void BrewRecipe(MetaBeerBatch reviewBatch)
	{
        miceTipShownThisBatch = false;

		var batch = MetaBeerBatchManager.Instance.AddNewPlayerItem();
		batch.Name = reviewBatch.Name;
		batch.metaRecipeId = reviewBatch.metaRecipeId;
		batch.state = EBatchState.Cleaning;
		batch.monthsAtBrewStart = FizMain.User.GetMonths();
			
		// Uses one unit of each ingredient; an ingredient already at zero only logs a warning and
		// goes negative.
		foreach (MetaItem ingredient in reviewBatch.GetRecipe().GetIngredientsList())
		{
            if (ingredient.quantityOwned <= 0) { Log.Warning("brewing with ingredient user has none of: " + ingredient.Name); }
			--ingredient.quantityOwned;
		}

		//init these lists with new objects since we set copy options to ignore null
		batch.workers[(int)EBatchJob.Cleaner] = new BatchWorker();
		batch.workers[(int)EBatchJob.MasherBoiler] = new BatchWorker();
		batch.workers[(int)EBatchJob.Fermenter] = new BatchWorker();
		batch.workers[(int)EBatchJob.Packager] = new BatchWorker();
		
		//set each worker in the batch to the employee id that will do that job
		BatchWorkerHelper.InitWorker(batch.GetCleaner(), reviewBatch.GetCleaner().metaEmployeeId);
		BatchWorkerHelper.InitWorker(batch.GetMasherBoiler(), reviewBatch.GetMasherBoiler().metaEmployeeId);
		BatchWorkerHelper.InitWorker(batch.GetFermenter(), reviewBatch.GetFermenter().metaEmployeeId);
		BatchWorkerHelper.InitWorker(batch.GetPackager(), reviewBatch.GetPackager().metaEmployeeId);

        //sameJobsAsLastBatch stays true only if every employee is left at his last job
        bool sameJobsAsLastBatch = true;
        MetaEmployee employee = null;
        employee = MetaEmployeeManager.Instance.Get(reviewBatch.GetCleaner().metaEmployeeId);
        if (employee.lastJob != EBatchState.Cleaning) { sameJobsAsLastBatch = false; }
        employee.lastJob = EBatchState.Cleaning;

        employee = MetaEmployeeManager.Instance.Get(reviewBatch.GetMasherBoiler().metaEmployeeId);
        if (employee.lastJob != EBatchState.MashingBoiling) { sameJobsAsLastBatch = false; }
        employee.lastJob = EBatchState.MashingBoiling;

        employee = MetaEmployeeManager.Instance.Get(reviewBatch.GetFermenter().metaEmployeeId);
        if (employee.lastJob != EBatchState.Fermenting) { sameJobsAsLastBatch = false; }
        employee.lastJob = EBatchState.Fermenting;

        employee = MetaEmployeeManager.Instance.Get(reviewBatch.GetPackager().metaEmployeeId);
        if (employee.lastJob != EBatchState.Packaging) { sameJobsAsLastBatch = false; }
        employee.lastJob = EBatchState.Packaging;

		// The batch starts out waiting, so the first step Update finishes is the cleaner arriving
		// in place.
		batch.state = EBatchState.WaitingToBegin;
		
		batch.craftSpeed = reviewBatch.craftSpeed;
		batch.craftQuality = reviewBatch.craftQuality;
		batch.craftYield = reviewBatch.craftYield;

		// Sets the step times and sends every worker walking to a station, not placed there
		// instantly.
		ResumeBrewing(batch, false);

		batch.InitializeBatch();
	
		MetaBeerBatchManager.Instance.Dirty = true;
        MetaItemManager.Instance.Dirty = true;
		
        // The event becomes visible on the second such brew; a brew where the jobs changed leaves
        // the counter where it is rather than resetting it.
        MetaEvent sissyFussAlertEvent = MetaEventManager.Instance.Get(MetaEventManager.kSissyFussEventId);
        //enable event 31, if it hasn't been enabled yet, and the user wants to see it (sissyFussEventEnabled)
        //if the same staff are brewing consecutively
        if (sissyFussAlertEvent != null && !sissyFussAlertEvent.Visible && FizMain.User.sissyFussEventEnabled && sameJobsAsLastBatch)
        {
             _numTimesSameJobsAssignedThisSession++;

            //and if this has happened at least twice
            if (_numTimesSameJobsAssignedThisSession >= 2)
            {
               
                sissyFussAlertEvent.Visible = true;
                MetaEventManager.Instance.Dirty = true;
            }
        }

        SaveManager.Instance.SaveAtEndOfFrame();
	}

	public void ResumeBrewing(MetaBeerBatch batch, bool instantly)
	{
		currentBatch = batch;
        SetJobTimes(batch);
        SendWorkersToStations(batch, instantly);
	}

	/// <summary>
	/// Returns where employeeId goes after leaving afterStation in currentBatch. Mashing always
	/// leads to Boiling, and the other stations lead to the employee's next later job, checked in
	/// step order, so someone who cleans and ferments goes from Cleaning to Fermenting. With no
	/// later job, no batch, or Packaging, the answer is Idle.
	/// </summary>
	public EWorkStation GetNextStation(int employeeId, EWorkStation afterStation)
	{
		if (afterStation == EWorkStation.Mashing)
		{
			return EWorkStation.Boiling;
		}
		else if (afterStation == EWorkStation.Cleaning)
		{
			if (currentBatch != null)
			{
				if (currentBatch.GetMasherBoiler().metaEmployeeId == employeeId)
				{
					return EWorkStation.Mashing;
				}
				else if (currentBatch.GetFermenter().metaEmployeeId == employeeId)
				{
					return EWorkStation.Fermenting;
				}
				else if (currentBatch.GetPackager().metaEmployeeId == employeeId)
				{
					return EWorkStation.Packaging;
				}
			}
			
			return EWorkStation.Idle;
		}
		else if (afterStation == EWorkStation.Boiling)
		{
			if (currentBatch != null)
			{
				if (currentBatch.GetFermenter().metaEmployeeId == employeeId)
				{
					return EWorkStation.Fermenting;
				}
				else if (currentBatch.GetPackager().metaEmployeeId == employeeId)
				{
					return EWorkStation.Packaging;
				}
			}
			
			return EWorkStation.Idle;
		}
		else if (afterStation == EWorkStation.Fermenting)
		{
			if (currentBatch != null)
			{
				if (currentBatch.GetPackager().metaEmployeeId == employeeId)
				{
					return EWorkStation.Packaging;
				}
			}
			
			return EWorkStation.Idle;
		}
		else if (afterStation == EWorkStation.Packaging)
		{
			return EWorkStation.Idle;
		}

        return EWorkStation.Idle;
	}
		
	public void Update()
	{
		// Does nothing while no batch is brewing.
		if (currentBatch == null) { return; }

		currentBatch.UpdateClient();
		
		FizMain.Instance.CurrentScene.SetProgress(GetOverallProgress(currentBatch));

        CharacterBase mashingBoilingCharacter = FizMain.GetCharacter(currentBatch.GetMasherBoiler().metaEmployeeId);
		// At the halfway point of the mash-boil step, the masher's controller is told to finish
		// work if the masher is not already at Boiling.
		if (currentBatch.state == EBatchState.MashingBoiling && mashingBoilingCharacter.metaEmployee.station != EWorkStation.Boiling && GetStepProgress(currentBatch) >= 0.5f)
		{
			FizMain.GetCharacter(currentBatch.GetMasherBoiler().metaEmployeeId).controller.FinishWork();
		}	

		// A step finishes only once its progress is done and the current worker is flagged in
		// place.
		if (IsStepFinished(currentBatch) && currentWorkerInPlace)
		{
			FinishCurrentState();
		}
	}

	/// <summary>
	/// Advances the batch one step and sends that step's worker to its station without placing them
	/// instantly. Finishing packaging moves the batch to the holding storage slot and sends nobody.
	/// Any other state logs a warning and changes nothing.
	/// </summary>
	public void BeginNextState()
	{
		if (currentBatch.state == EBatchState.WaitingToBegin)
		{
			currentBatch.state = EBatchState.Cleaning;
		}	
		else if (currentBatch.state == EBatchState.Cleaning)
		{
			currentBatch.state = EBatchState.MashingBoiling;
		}
		else if (currentBatch.state == EBatchState.MashingBoiling)
		{
			currentBatch.state = EBatchState.Fermenting;
		}	
		else if (currentBatch.state == EBatchState.Fermenting)
		{
			currentBatch.state = EBatchState.Packaging;
		}	
		else if (currentBatch.state == EBatchState.Packaging)
		{
			currentBatch.state = EBatchState.PromptForAction;
            currentBatch.storageSlot = MetaBeerBatch.kStorageSlotHolding;
		}	
        else
        {
            Log.Warning("Beginning next state from a state we don't handle");
            return;
        }

        switch (currentBatch.state)
		{
		case EBatchState.Cleaning:
			FizMain.GetCharacter(currentBatch.GetCleaner().metaEmployeeId).GoToWork(EWorkStation.Cleaning, false);
			break;
		case EBatchState.MashingBoiling:
			FizMain.GetCharacter(currentBatch.GetMasherBoiler().metaEmployeeId).GoToWork(EWorkStation.Mashing, false);
			break;
		case EBatchState.Fermenting:
			FizMain.GetCharacter(currentBatch.GetFermenter().metaEmployeeId).GoToWork(EWorkStation.Fermenting, false);
			break;
		case EBatchState.Packaging:
			FizMain.GetCharacter(currentBatch.GetPackager().metaEmployeeId).GoToWork(EWorkStation.Packaging, false);
			break;			
		}	
	}
		
	/// <summary>
	/// For working steps this only tells that step's worker to finish; the state itself is not
	/// advanced here. WaitingToBegin moves straight to Cleaning.
	/// </summary>
	private void FinishCurrentState()
	{
		if (currentBatch.state == EBatchState.WaitingToBegin)
		{
			currentBatch.state = EBatchState.Cleaning;
		}
		else if (currentBatch.state == EBatchState.Cleaning)
		{
			FizMain.GetCharacter(currentBatch.GetCleaner().metaEmployeeId).controller.FinishWork();
		}
		else if (currentBatch.state == EBatchState.MashingBoiling)
		{
			FizMain.GetCharacter(currentBatch.GetMasherBoiler().metaEmployeeId).controller.FinishWork();
		}
		else if (currentBatch.state == EBatchState.Fermenting)
		{
			FizMain.GetCharacter(currentBatch.GetFermenter().metaEmployeeId).controller.FinishWork();
		}
		else if (currentBatch.state == EBatchState.Packaging)
		{
			FizMain.GetCharacter(currentBatch.GetPackager().metaEmployeeId).controller.FinishWork();
		}
		else if (currentBatch.state == EBatchState.PromptForAction)
		{
			// Completes the batch: it records the end months, finalizes the batch, resets scene
			// progress, fills the completion modal, pays XP and clears currentBatch, which stops
			// Update.
			currentBatch.monthsAtBrewEnd = FizMain.User.GetMonths();
			
			currentBatch.FinalizeBatch();
		
			FizMain.Instance.CurrentScene.SetProgress(0f);
			
			BatchCompleteModal.Instance.Populate(currentBatch);
            // ApplyXp takes the batch as an argument, so it has to run before currentBatch is
            // cleared.
            ApplyXp(currentBatch);
            currentBatch = null;
			MetaBeerBatchManager.Instance.Dirty = true;

            //foreach employee
            foreach (int empId in FizMain.User.staffIds)
            {
                NotificationBanner.Instance.Enabled = false;
                //if they want to quit after the brew
                MetaEmployee emp = MetaEmployeeManager.Instance.Get(empId);
                // A quitting employee is fired and replaced by a volunteer, and any queued batch
                // is dropped with a banner.
                if (emp.isQuittingAfterBrew)
                {
                    //fire him
                    FizMain.User.FireStaffMember(emp, true);
                    MetaEmployee volunteer = FizMain.User.GetVolunteerToHire();
                    //replace him with the volunteer
                    FizMain.User.HireStaffMember(volunteer, false, true);
                    NotificationBanner.Instance.Show(emp.Name + " quit and " + volunteer.Name + " took " + emp.GetPossessivePronoun() + " place.");

                    if (FizMain.User.queuedBatch != null)
                    {
                        NotificationBanner.Instance.Show("Queued Batch of " + FizMain.User.queuedBatch.GetRecipe().Name + " canceled.");
                        FizMain.User.queuedBatch = null;
                    }
                }

            }

            // Cleared so the next batch's steps wait for their worker again.
            currentWorkerInPlace = false;

            FizMain.Instance.CurrentScene.ReleaseMiceInstances();

            // The completion modal appears only after the save, and a backup follows one second
            // later.
            SaveManager.Instance.SaveAtEndOfFrame(delegate
			{
				BatchCompleteModal.Instance.Show();
				Utils.CallLater(SaveManager.Instance.Backup, 1f);
			});
		}
	}
		
	/// <summary>
	/// Each of the four worker entries adds batch.xp, so an employee holding two jobs gets the XP
	/// twice.
	/// </summary>
	private void ApplyXp(MetaBeerBatch batch)
	{
		foreach (var worker in batch.workers)
		{
			MetaEmployeeManager.Instance.Get(worker.metaEmployeeId).AddXp(batch.xp);
		}
		
		MetaEmployeeManager.Instance.Dirty = true;
	}
}
