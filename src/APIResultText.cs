/*
 * Turns an API result code into the message shown in system dialogs. A static table maps result
 * codes to game text IDs, and Get reads that text and inserts the numeric code into it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public static class APIResultText
{
	/// <summary>
	/// Filled once by the static constructor. Dictionary.Add throws on a duplicate key, so each
	/// result code may appear only once in the table.
	/// </summary>
	static readonly Dictionary<EAPI_RESULT, EGAMETEXT>	DIC	= null;

	static APIResultText()
	{
		Dictionary<EAPI_RESULT, EGAMETEXT> d = new Dictionary<EAPI_RESULT, EGAMETEXT>();
		d.Add( EAPI_RESULT.eERR_NETWORK,							EGAMETEXT.ERR_NETWORK );
		d.Add( EAPI_RESULT.eERR_BAD_REQUEST,						EGAMETEXT.ERR_BAD_REQUEST );
		d.Add( EAPI_RESULT.eERR_UNKNOWN,							EGAMETEXT.ERR_UNKNOWN );
		d.Add( EAPI_RESULT.eERR_PRESENT_TIMEOVER,					EGAMETEXT.GIFTBOX_RECEIPT_ERROR_TIME_ERROR);
		d.Add( EAPI_RESULT.eERR_SERVICE_UNAVAILABLE_NOT_NOTIFY,		EGAMETEXT.ERR_SERVICE_UNAVAILABLE_NOT_NOTIFY );

		d.Add( EAPI_RESULT.eLOTTERY_LEVEL_CAP_RELEASE,				EGAMETEXT.LOTTERY_LEVEL_CAP_RELEASE );
		d.Add( EAPI_RESULT.eLOTTERY_COMPLETE,						EGAMETEXT.LOTTERY_COMPLETE );
		
		d.Add( EAPI_RESULT.eLOGINBONUS_ALREADY_RECEIVED,			EGAMETEXT.LOGINBONUS_ALREADY_RECEIVED );

		d.Add( EAPI_RESULT.eAP_INVALID_VERSION,						EGAMETEXT.AP_INVALID_VERSION );
		d.Add( EAPI_RESULT.eAP_BAD_REQUEST,							EGAMETEXT.AP_BAD_REQUEST );
		d.Add( EAPI_RESULT.eAP_VERIFY_ERROR,						EGAMETEXT.AP_VERIFY_ERROR );

		d.Add( EAPI_RESULT.eAP_ID_DUPLICATED,						EGAMETEXT.AP_ID_DUPLICATED );

		d.Add( EAPI_RESULT.eAP_PAID_POINT_FULL,						EGAMETEXT.AP_PAID_POINT_FULL );
		d.Add( EAPI_RESULT.eAP_PAID_POINT_NOT_ENOUGH,				EGAMETEXT.AP_PAID_POINT_NOT_ENOUGH );
		d.Add( EAPI_RESULT.eAP_PRESENT_ALREADY_OPENED,				EGAMETEXT.AP_PRESENT_ALREADY_OPENED );

		d.Add( EAPI_RESULT.eSYS_SYSTEM_ERROR,						EGAMETEXT.SYS_SYSTEM_ERROR );
		d.Add( EAPI_RESULT.eSYS_DB_ERROR,							EGAMETEXT.SYS_DB_ERROR );
		d.Add( EAPI_RESULT.eSYS_DB_ERROR_DEADLOCK,					EGAMETEXT.SYS_DB_ERROR_DEADLOCK );
		d.Add( EAPI_RESULT.eSYS_SERVICE_UNAVAILABLE,				EGAMETEXT.SYS_SERVICE_UNAVAILABLE );

		d.Add( EAPI_RESULT.eKII_INVALID_VERSION,					EGAMETEXT.KII_INVALID_VERSION );
		d.Add( EAPI_RESULT.eKII_VERIFY_ERROR,						EGAMETEXT.KII_VERIFY_ERROR );
		d.Add( EAPI_RESULT.eKII_SERVICE_UNAVAILABLE,				EGAMETEXT.KII_SERVICE_UNAVAILABLE );
		d.Add( EAPI_RESULT.eKII_AUTH_ERROR,							EGAMETEXT.KII_AUTH_ERROR );
		d.Add( EAPI_RESULT.eKII_BAD_REQUEST,						EGAMETEXT.KII_BAD_REQUEST );
		d.Add( EAPI_RESULT.eKII_DELETE_OPID_ERROR,					EGAMETEXT.KII_DELETE_OPID_ERROR );
		d.Add( EAPI_RESULT.eKII_OBJ_VERSION_ERROR,					EGAMETEXT.KII_OBJ_VERSION_ERROR );
		d.Add( EAPI_RESULT.eKII_OPERATION_LENGTH_OVER,				EGAMETEXT.KII_OPERATION_LENGTH_OVER );
		d.Add( EAPI_RESULT.eKII_SERVER_ERROR,						EGAMETEXT.KII_SERVER_ERROR );

		d.Add( EAPI_RESULT.eCL_NORMAL_ERROR,						EGAMETEXT.CL_NORMAL_ERROR );
		d.Add( EAPI_RESULT.eCL_NO_GAMEMONEY,						EGAMETEXT.CL_NO_GAMEMONEY );
		d.Add( EAPI_RESULT.eCL_NO_POINT,							EGAMETEXT.CL_NO_POINT );
		d.Add( EAPI_RESULT.eCL_BOX_OVERFLOW,						EGAMETEXT.CL_BOX_OVERFLOW_S );
		d.Add( EAPI_RESULT.eCL_NO_RANK,								EGAMETEXT.CL_NO_RANK );
		d.Add( EAPI_RESULT.eCL_RANK_OVERFLOW,						EGAMETEXT.CL_RANK_OVERFLOW );
		d.Add( EAPI_RESULT.eCL_BOX_LOST,							EGAMETEXT.CL_BOX_LOST );


		d.Add( EAPI_RESULT.eCL_ALL_CHARA_LEVEL_MAX,					EGAMETEXT.CL_ALL_CHARA_LEVEL_MAX );

		d.Add( EAPI_RESULT.eCL_MIX_OVERFLOW,						EGAMETEXT.CL_MIX_OVERFLOW );
		d.Add( EAPI_RESULT.eCL_MIX_NO_TYPE,							EGAMETEXT.CL_MIX_NO_TYPE );

		DIC	= d;
	}

	/// <summary>
	/// Codes missing from the table fall back to the ERR_BAD_REQUEST text. If the chosen text is
	/// null or empty, the DUMMY text is returned as is, with no code inserted.
	/// </summary>
	public static string Get( EAPI_RESULT result )
	{
		EGAMETEXT	type	= EGAMETEXT.DUMMY;
		if( DIC.TryGetValue( result, out type ) == false )
		{
			type = EGAMETEXT.ERR_BAD_REQUEST;
		}

		string txt = GameText.EasyGetText( type );
		if( string.IsNullOrEmpty( txt ) )
		{
			return GameText.EasyGetText( EGAMETEXT.DUMMY );
		}

		// Each <CODE> marker becomes the numeric code, padded to at least four digits and wrapped
		// in [999999]...[-]. For example, code 12 gives "[999999]CODE=0012[-]", while code 12345
		// keeps all five digits, since D4 only pads and never truncates.
		txt = txt.Replace( "<CODE>", string.Format( "[999999]CODE={0:D4}[-]", (int)result ) );
		return txt;
	}
}
