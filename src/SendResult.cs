/*
 * Outcome codes for an email send, starting at zero for invalid email.
 */
using UnityEngine;

public enum SendResult 
{
	INVALID_EMAIL = 0, 	// invalid email format.
	FIELDS_EMPTY,		// one or more fields empty.
	SUCCESSFUL, 		// successful send!
	CAPTCHA_NOT_MATCH,
	OTHER
};
